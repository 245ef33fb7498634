using UnityEngine;

public class playAnimation : MonoBehaviour {
	// Use this for initialization
	public static bool animationPlayed;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 1.5 units per second along local x every frame, with no stop condition.
		transform.Translate (new Vector3 (1.5f * Time.deltaTime, 0, 0));	//to move the stretcher
		animation.Play();			//playing collpase animation
		animation["Take 001"].normalizedSpeed = 1.5f;		
		animationPlayed = true;
	}
}
