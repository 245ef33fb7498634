/*
 * Show stores the outcome and star count. OnGUI then draws the result, the stars, the saved time
 * and the level's cash above its buttons.
 */
using UnityEngine;

/// <summary>
/// The end of a level: val 0 crashed, 1 level complete, 2 time up, with its stars, time and cash.
/// </summary>
public class GameOverDialog : Dialog {

	public event System.Action Button_Restart_OnClick;
	public event System.Action Button_MainMenu_OnClick;
	public event System.Action Button_Next_OnClick;
	public event System.Action Audio_Star;

	private int val;
	private int stars;

	/// <summary>
	/// Audio_Star is raised once per star in this same call, so 0 stars plays nothing and 3 stars
	/// play three times.
	/// </summary>
	public void Show(int val, int stars){
		this.val = val;
		this.stars = stars;
		Show();
		for (int i = 0; i < stars; i++){
			if (Audio_Star != null){
				Audio_Star();
			}
		}
	}

	public void OnGUI(){
		DrawLine(0, val == 1 ? "Level Complete" : (val == 2 ? "Time Up" : "Crashed"));
		DrawLine(1, "Stars " + stars);
		DrawLine(2, "Time " + PlayerPrefs.GetString("time"));
		// The cash key counts levels from scene 4, so scene 6 reads cash_level2.
		DrawLine(3, "Cash " + PlayerPrefs.GetInt("cash_level" + (Application.loadedLevel-4)));
		DrawButton(0, "Restart", Button_Restart_OnClick);
		DrawButton(1, "Main Menu", Button_MainMenu_OnClick);
		if (val == 1){
			DrawButton(2, "Next", Button_Next_OnClick);
		}
	}
}
