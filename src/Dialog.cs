using UnityEngine;

/// <summary>
/// Shared base of the game's dialogs: whether it is shown, and drawing its lines and its row of
/// buttons, each raising its event when clicked.
/// </summary>
public class Dialog {

	public bool isShown;

	public void Show(){
		isShown = true;
	}

	public void Hide(){
		isShown = false;
	}

	protected void DrawLine(int row, string text){
		GUI.Label(new Rect(Utils.getX(250f), Utils.getY(120f + row*40f), Utils.getX(300f), Utils.getY(40f)), text);
	}

	protected void DrawButton(int index, string text, System.Action onClick){
		if (GUI.Button(new Rect(Utils.getX(220f + index*130f), Utils.getY(320f), Utils.getX(110f), Utils.getY(50f)), text) && onClick != null){
			onClick();
		}
	}
	
	/// <summary>
	/// A question with two answers.
	/// </summary>
	protected void DrawChoice(string question, string yes, System.Action onYes, string no, System.Action onNo){
		DrawLine(0, question);
		DrawButton(0, yes, onYes);
		DrawButton(1, no, onNo);
	}
}
