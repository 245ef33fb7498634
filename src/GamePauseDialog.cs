/*
 * The pause menu: a Paused line over Resume, Restart and Main Menu buttons in slots 0 to 2, each
 * raising its event.
 */
using UnityEngine;

public class GamePauseDialog : Dialog {

	public event System.Action Button_Resume_OnClick;
	public event System.Action Button_Restart_OnClick;
	public event System.Action Button_MainMenu_OnClick;

	public void OnGUI(){
		DrawLine(0, "Paused");
		DrawButton(0, "Resume", Button_Resume_OnClick);
		DrawButton(1, "Restart", Button_Restart_OnClick);
		DrawButton(2, "Main Menu", Button_MainMenu_OnClick);
	}
}
