/*
 * Toggles an audio source's volume between 0 and 1, and swaps the button sprite to match, whenever
 * a left click's camera ray hits the button object.
 */
using UnityEngine;

public class volume : MonoBehaviour {
	GameObject button;
	GameObject vol;
	
	public Sprite unpress;
	public Sprite press;
	public Camera hcamer;

	/// <summary>
	/// Starts false, so the first click sets volume to 1 and shows the press sprite.
	/// </summary>
	bool pressed = false;
	RaycastHit hit;

	void Start () {
		button = GameObject.Find ("Volume");
		vol = GameObject.Find ("GameObject");
	}

	// Update is called once per frame
	void Update () {
		Ray ray=hcamer.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(ray,out hit)){
			if(Input.GetMouseButtonDown(0) && hit.collider.gameObject==button){
			if(pressed){
					vol.GetComponent<AudioSource>().volume=0f;
					button.GetComponent<SpriteRenderer>().sprite=unpress;
					pressed=false;
			}else{
					vol.GetComponent<AudioSource>().volume=1f;
					button.GetComponent<SpriteRenderer>().sprite=press;
					pressed=true;
				}
			}
		}
	}

}
