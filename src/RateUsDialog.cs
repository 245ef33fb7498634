/*
 * Asks the player to rate the game; Sure and Later each raise their own event.
 */
using UnityEngine;

public class RateUsDialog : Dialog {

	public event System.Action RateUs_Button_Sure_OnClick;
	public event System.Action RateUs_Button_Later_OnClick;

	public void OnGUI(){
		DrawChoice("Enjoying the game? Rate us!", "Sure", RateUs_Button_Sure_OnClick, "Later", RateUs_Button_Later_OnClick);
	}
}
