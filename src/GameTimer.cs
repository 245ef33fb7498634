/*
 * Runs a countdown bar for a round and ends the round when the bar empties. Elapsed time is
 * Time.timeSinceLevelLoad minus the start mark and the accumulated pause time. OnGUI shrinks the
 * bar by that amount and polls Toggle, which reports each full duration. SetTimeDuration must run
 * after Awake, because it reads the bar texture, and before the round starts.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {
	
	bool isStarted;
	public bool isPaused;
	float timeDelay; //Time delay
	float pixelsPerSecond;
	double start = -1;
	double startTime = -1.0; //Offset time if needed.
	double seconds = -1; //Elapsed seconds
	double start_paused_seconds = -1; //When paused, substract pause seconds to keep synced
	double paused_seconds = -1; //Accumulated pause seconds.
	
	public Texture2D texture_gameplay_timebar_clock;
	public Texture2D texture_gameplay_timebar;
	public Texture2D texture_gameplay_timerbar_back;
	private Rect timebar_rect;
	
	void Awake(){
		texture_gameplay_timebar_clock           = (Texture2D)Resources.Load("GamePlay/timebar_clock",typeof(Texture2D));
		texture_gameplay_timebar                 = (Texture2D)Resources.Load("GamePlay/timebar",      typeof(Texture2D));
		texture_gameplay_timerbar_back           = (Texture2D)Resources.Load("GamePlay/timebar_back", typeof(Texture2D));
		timebar_rect = new Rect (Utils.getX(525),Utils.getY(25),Utils.getX(texture_gameplay_timebar.width),Utils.getX(texture_gameplay_timebar.height));
	}
	
	public void ResetTime(){
		timebar_rect.width = Utils.getX(texture_gameplay_timebar.width);
		start= Time.timeSinceLevelLoad;
	}
	void OnGUI(){
		GUI.depth = 2;
		DrawBackground(523,17,texture_gameplay_timerbar_back,-5,-5);
		DrawTimeBar(525,20,texture_gameplay_timebar,-5,-5);
		DrawBackground(455,  0,texture_gameplay_timebar_clock,-10,-10);
		// The isGameOver check keeps the crash message to a single send, even though OnGUI can run
		// several times per frame.
		if(Toggle() && GamePlayScript.isGameOver == false ){
			GamePlayScript.isGameOver = true;
			GameObject.FindGameObjectWithTag("GamePlay").SendMessage("SetGameOverWithCrash",2);
		}	
	}
	
	private void DrawBackground(float x, float y, Texture2D texture_,float offsetX, float offsetY){
			offsetX = texture_.width * (offsetX/100);
			offsetY = texture_.height * (offsetY/100 );
			GUI.DrawTexture(new Rect(
			Utils.getX(x),
			Utils.getY(y),
			Utils.getX(texture_.width),
			Utils.getY(texture_.height+ offsetY)),
			texture_ );
	}
	
	private void DrawTimeBar(float x, float y, Texture2D texture_,float offsetX, float offsetY){
			offsetX = Utils.getX(texture_.width) * (offsetX/100);
			offsetY = Utils.getY(texture_.height) * (offsetY/100 );
			// Width only changes while the timer is running, so a pause or game over freezes the
			// bar. With a 200-wide texture and a 50 s duration, pixelsPerSecond is 4, so the bar
			// loses Utils.getX(4) each second and is empty at 50 s.
			if(!isPaused && GamePlayScript.isGameOver == false && isStarted)
				timebar_rect.width = Utils.getX(texture_gameplay_timebar.width)-(Utils.getX(pixelsPerSecond)*(float)(Time.timeSinceLevelLoad - start - paused_seconds));
			GUI.DrawTexture(timebar_rect,texture_);
				
	}
	
	public void reset(){		
		ResetTime();
		isStarted= false;
		isPaused = false;
		
		start_paused_seconds = 0;
		paused_seconds = 0;
		start= Time.timeSinceLevelLoad;
		startTime = 0.0;		
	}
	
	public void StartTime(){
		// reset clears isStarted, so isStarted is set back to true only after the counters are
		// zeroed.
		reset();
		startTime = 0.0;	// Initial time		
			start= Time.timeSinceLevelLoad;
		isStarted= true;
	}
	
	public void Pause(){
		start_paused_seconds= Time.timeSinceLevelLoad;	
		isPaused = true;		
	}
	public void Resume(){
		isPaused = false;
		// Adds the length of this pause: pausing at 30 s and resuming at 35 s adds 5, so elapsed
		// time skips the pause.
		paused_seconds+= Time.timeSinceLevelLoad - start_paused_seconds;
	}
	
	public void SetTimeDuration(float t){
			timeDelay=t;	
			pixelsPerSecond= texture_gameplay_timebar.width/timeDelay;
	}
	
	public void Increment(float t){
		// A later start means less elapsed time, which gives t seconds back; if start passes now,
		// reset runs and the timer stops.
		start=start+t;
		if(start>Time.timeSinceLevelLoad) reset();// Negative Values
	}
	
	public void Decrement(float t){
		start=start-t;
		if(start<0) reset();
	}
	
	public int GetElapsedTime(){
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			return (int)seconds;
		}
		// While paused, the last computed value is returned. The cast truncates, so 12.9 gives 12.
		return (int)seconds;
	}
	
	public bool Toggle(){
		if (!isPaused) {
			seconds = Time.timeSinceLevelLoad - start - paused_seconds;
			// Returns true once per full duration, because startTime moves up to the current
			// elapsed value. At its default of zero, timeDelay lets any nonnegative difference
			// pass.
			if (seconds - startTime >= timeDelay) {
				startTime = seconds;
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}
}
