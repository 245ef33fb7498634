using UnityEngine;

/// <summary>
/// Drives the car forward and back by the Vertical axis at the chosen car's saved engine value,
/// with its engine sound; hitting traffic or an obstacle crashes.
/// </summary>
public class CarController : CarPart {

	public override void Pause(bool pause){
		base.Pause(pause);
		if (pause){
			stopAllSounds();
		}
	}

	public void stopAllSounds(){
		audio.Stop();
	}

	void Update(){
		if (!isDriven()){
			return;
		}
		if (!audio.isPlaying){
			audio.Play();	//engine sound
		}
		transform.Translate(0, 0, Input.GetAxis("Vertical") * PlayerPrefs.GetInt("engine") * Time.deltaTime);
	}

	void OnCollisionEnter(Collision collision){
		if ((collision.gameObject.tag == "traffic" || collision.gameObject.tag == "Collider") && GamePlayScript.isGameOver == false){
			GamePlayScript.isGameOver = true;
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 0);
		}
	}
}
