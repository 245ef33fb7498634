using UnityEngine;

/// <summary>
/// A menu button in the scene: a click or touch cast from the main camera onto its own object
/// raises TouchDown_Click_Event, unless the rating prompt blocks the menu.
/// </summary>
public class Button : MonoBehaviour {

	public event System.Action TouchDown_Click_Event;

	RaycastHit hit;

	void Update(){
		if (MainMenuSceneScript.disableButtons){
			return;
		}
		Vector3 point;
		if (Input.GetMouseButtonDown(0)){
			point = Input.mousePosition;
		}else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began){
			point = Input.GetTouch(0).position;
		}else{
			return;
		}
		if (Physics.Raycast(Camera.main.ScreenPointToRay(point), out hit) && hit.collider.gameObject == gameObject && TouchDown_Click_Event != null){
			TouchDown_Click_Event();
		}
	}
}
