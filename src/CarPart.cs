using UnityEngine;

/// <summary>
/// A part of the car that the player works once the patient is aboard (isGameStarted) and that
/// the pause stops: CarController and Rotation. Both are reached by SendMessage.
/// </summary>
public class CarPart : MonoBehaviour {

	bool started;
	bool paused;

	public void isGameStarted(bool start){
		started = start;
	}

	public virtual void Pause(bool pause){
		paused = pause;
	}

	protected bool isDriven(){
		return started && !paused;
	}
}
