using UnityEngine;

/// <summary>
/// Counts a duration from Time.timeSinceLevelLoad, leaving out paused time as GameTimer does. It
/// needs no Update of its own, since its object is cloned from an inactive template.
/// </summary>
public class Timer : MonoBehaviour {

	float timeDuration;
	float start;
	float start_paused_seconds = -1;	//-1 while running
	float paused_seconds;

	public void SetTimeDuration(int seconds){
		timeDuration = seconds;
		start = Time.timeSinceLevelLoad;
		start_paused_seconds = -1;
		paused_seconds = 0;
	}

	public void pause(){
		if (start_paused_seconds < 0){
			start_paused_seconds = Time.timeSinceLevelLoad;
		}
	}

	public void resume(){
		if (start_paused_seconds >= 0){
			paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
			start_paused_seconds = -1;
		}
	}

	public bool isTimeUp(){
		float now = start_paused_seconds >= 0 ? start_paused_seconds : Time.timeSinceLevelLoad;
		return now - start - paused_seconds >= timeDuration;
	}
}
