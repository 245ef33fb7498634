using UnityEngine;

/// <summary>
/// Maps the 800x480 design coordinates to the current screen, as LevelSelectionSceneScript's own
/// getX/getY do.
/// </summary>
public class Utils {

	public static float getX(float valX){
		float temp = ((valX /800)*100);
		return (temp/100)*Screen.width;
	}

	public static float getY(float valY){
		float temp = ((valY /480)*100);
		return (temp/100)*Screen.height;
	}
}
