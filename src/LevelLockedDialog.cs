/*
 * Tells the player a level is locked; OK just hides the dialog.
 */
using UnityEngine;

public class LevelLockedDialog : Dialog {

	public void OnGUI(){
		DrawLine(0, "This level is locked");
		DrawButton(0, "OK", Hide);
	}
}
