using UnityEngine;

/// <summary>
/// Asks whether to spend the cash and coins on the car that CarSelectionSceneScript.checkCarUnlock
/// found.
/// </summary>
public class UnlockCarDialog : Dialog {

	public event System.Action UnlockCar_Yes_OnClick;
	public event System.Action UnlockCar_No_OnClick;

	public void OnGUI(){
		DrawChoice("Unlock " + PlayerPrefs.GetString("checkCarUnlock_Name") + " for " + PlayerPrefs.GetInt("checkCarUnlock_Cash") + " cash and " + PlayerPrefs.GetInt("checkCarUnlock_Coins") + " coins?", "Yes", UnlockCar_Yes_OnClick, "No", UnlockCar_No_OnClick);
	}
}
