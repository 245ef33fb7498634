using UnityEngine;

/// <summary>
/// The level's own controls: the pause button, drawn only while the level is neither over nor paused.
/// </summary>
public class GameGUI {

	public event System.Action MainMenu_Button_Pause_OnClick;

	public void OnGUI(){
		if (GamePlayScript.isGameOver || GamePlayScript.isGamePaused){
			return;
		}
		if (GUI.Button(new Rect(Utils.getX(10f), Utils.getY(10f), Utils.getX(70f), Utils.getY(50f)), "Pause") && MainMenu_Button_Pause_OnClick != null){
			MainMenu_Button_Pause_OnClick();
		}
	}
}
