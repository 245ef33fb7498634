using UnityEngine;

/// <summary>
/// The hospital's trigger: the ambulance arriving with the patient aboard completes the level.
/// </summary>
public class Detection : MonoBehaviour {

	/// <summary>
	/// Raised on arrival; GamePlayScript then shows the reverse-animation view and clears it.
	/// </summary>
	public static bool play;

	void OnTriggerEnter(Collider other){
		if (other.tag == "Cars" && openDoor.patientEntered){
			play = true;
			if (GamePlayScript.isGameOver == false){
				GamePlayScript.isGameOver = true;
				GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 1);
			}
		}
	}
}
