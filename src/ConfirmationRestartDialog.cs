/*
 * Asks whether to restart the level; a click on Yes or No raises the matching event.
 */
using UnityEngine;

public class ConfirmationRestartDialog : Dialog {

	public event System.Action Restart_Button_Yes_OnClick;
	public event System.Action Restart_Button_No_OnClick;

	public void OnGUI(){
		DrawChoice("Restart the level?", "Yes", Restart_Button_Yes_OnClick, "No", Restart_Button_No_OnClick);
	}
}
