/*
 * Asks whether to leave the level; a click on Yes or No raises the matching event.
 */
using UnityEngine;

public class ConfirmationExitDialog : Dialog {

	public event System.Action Exit_Button_Yes_OnClick;
	public event System.Action Exit_Button_No_OnClick;

	public void OnGUI(){
		DrawChoice("Leave the level for the main menu?", "Yes", Exit_Button_Yes_OnClick, "No", Exit_Button_No_OnClick);
	}
}
