using UnityEngine;

/// <summary>
/// The level's coin: the car collects it while its timer runs; when the time is up first it hides
/// uncollected.
/// </summary>
public class CoinScript : MonoBehaviour {

	public event System.Action<int> Coin_Tick;

	private Timer timer;
	private int coins;

	public void SetTimer(Timer timer){
		this.timer = timer;
	}

	public Timer GetTimer(){
		return timer;
	}

	void Update(){
		if (timer != null && timer.isTimeUp()){
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.tag == "Cars" && timer != null && !timer.isTimeUp()){
			coins++;
			if (Coin_Tick != null){
				Coin_Tick(coins);
			}
			gameObject.SetActive(false);
		}
	}
}
