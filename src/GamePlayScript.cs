/*
 * Runs one level scene of a driving game. Start keeps only the car named in saved preferences,
 * builds the level clock and dialogs, and slides the level label in and out before the clock
 * starts. Each frame, Update moves the follow camera between the patient and the car based on the
 * openDoor and Detection flags, and Escape opens the pause dialog. SetGameOverWithCrash ends the
 * run. It scores it from the level number, the time, the car score and lives, then writes cash,
 * stars, best time, level progress and coin boxes to PlayerPrefs. OnGUI draws the HUD and
 * whichever dialogs are flagged as shown.
 */
using UnityEngine;
using System.Collections;

public class GamePlayScript : MonoBehaviour {

	public GameGUI gameGUI;
	/// <summary>
	/// The level clock, created in Start by CreateGameTimer. Its elapsed seconds feed the score and
	/// the star rating in SetGameOverWithCrash.
	/// </summary>
	private GameTimer gameTimer;	
	/// <summary>
	/// Template objects that CreateTimer and CreateGameTimer clone with Instantiate.
	/// </summary>
	private GameObject prefab_timer;
	private GameObject prefab_game_timer;
	/// <summary>
	/// Level length in seconds. Start sets it to 60, 70 or 90 from the scene index.
	/// </summary>
	public static int totalTime;
	private GUISkin skin_font;
	/// <summary>
	/// ResetGame sets these to false and SetGameOverWithCrash sets isGameOver to true. Once it is
	/// true, Escape stops pausing, and the Restart and Main menu buttons act at once instead of
	/// asking for confirmation.
	/// </summary>
	public static bool isGameOver;
	public static bool isGamePaused;
	public static bool isCrashed;
	private GameObject selectedCar;
	private SmoothFollow smoothFollowScript;
	private ArrayList cars_array;
	/// <summary>
	/// Cash shown in the HUD. ResetGame reloads it from the saved cash value, and
	/// UnlockCar_Yes_OnClick sets it to the balance left after paying.
	/// </summary>
	private int totalcash;
	/// <summary>
	/// Coins shown in the HUD. Coin_Tick sets it, and each coin box award needs at least one coin
	/// here.
	/// </summary>
	private int totalcoins;	
	private int highscore;
	/// <summary>
	/// Scene build index. The level tables are indexed with level-4 and the label textures with
	/// level-3.
	/// </summary>
	private int level;
	/// <summary>
	/// Stays false until the label intro reaches f2. MainMenu_Button_Pause_OnClick does nothing
	/// while it is false.
	/// </summary>
	private bool isGameStarted;
	private GamePauseDialog pauseDialog;
	private GameOverDialog gameOverDialog;
	private ConfirmationExitDialog exitDialog;
	private ConfirmationRestartDialog restartDialog;
	private Texture2D bg_transparent;
	public GameObject loading;
	public GameObject reverseAnimation;
	
	public Camera MainCamera;
	public Camera inseideCamera;
	
	private AudioClip sound_ignition;
	private AudioClip sound_win;
	private AudioClip sound_fail;
	private AudioClip sound_star;
	private AudioClip sound_touch;
	private AudioClip sound_crash;
	private AudioClip sound_coinMixer;
	private AudioSource mainsource;
	
	/// <summary>
	/// Start sets this to 1. SetGameOverWithCrash uses it to choose an entry from livesScore.
	/// </summary>
	public static int life;
	/// <summary>
	/// Per-level tables of 20 entries each, filled in Start and indexed by scene index minus 4.
	/// </summary>
	private int[] Level_BestTime;
	private int[] Level_WorstTime;
	private int[] CoinDelay_Array;
	private int score;
	
	private Texture2D levelName;
	private GameObject coin;
	private CoinScript coinScript;
	private GameObject label;
	
	private int totalCars = 5;
	/// <summary>
	/// Unlock flow step read by OnGUI: 0 draws nothing, 1 offers the unlock, 2 offers to use the
	/// new car.
	/// </summary>
	private int showUnlockDialog =0;
	/// <summary>
	/// LoadHintDialog sets this when a hint image applies. While it is true, OnGUI draws
	/// GUI_CarHint.
	/// </summary>
	private bool showHintDialog = false;
	
	private Texture2D texture_dialog_carUnlock;
	private Texture2D texture_dialog_carHint;
	private Texture2D texture_Bike;
	private Texture2D texture_dialog_sureUnlock;
	private Texture2D texture_dialog_useit;
	
	private GUISkin button_Ok;
	private GUISkin button_Dismiss;
	private GUISkin button_UnlockIt;
	private GUISkin button_GetIt;
	private GUISkin button_UseIt;
	private GUISkin button_Later;
	
	private GUISkin skin_font_hint;
	
	/// <summary>
	/// Cost and name of the car found by loadCarUnlockDialog. The name is also the PlayerPrefs key
	/// set to 1 on unlock.
	/// </summary>
	private int unlockedCash;
	private int unlockedCoins;
	private string unlockedName;
	
	private UnlockCarDialog unlockCarDialog;
	
	/// <summary>
	/// Clears the static run flags and the HUD counters, then resumes the level clock.
	/// isGameStarted stays false, so the run still waits for the intro. gameTimer must already
	/// exist, which is why Start calls this after building it.
	/// </summary>
	private void ResetGame(){
	    isGameOver = false;
	    isGamePaused = false;
	    isCrashed = false;
	    totalcash = PlayerPrefs.GetInt("cash", 0);
	    totalcoins = 0;
	    gameTimer.Resume();
	    isGameStarted = false;
	}

	void Start () {
		if (Application.platform == RuntimePlatform.Android && !Application.isEditor){
			FlurryAgent.Instance.onEndSession();
		}
		// Scene index 4 loads the label texture Names/l1, because label textures use level-3.
		level = Application.loadedLevel;
		label = GameObject.Find("Label");
		GUITexture labelGUItexture = (GUITexture)label.GetComponent(typeof(GUITexture));
		labelGUItexture.texture = (Texture2D)Resources.Load("Names/l"+(level-3), typeof(Texture2D));
		
		Level_BestTime = new int[]{ 15, 18, 20, 23, 18, 18, 25, 20, 26, 19, 34, 42, 30, 42, 42, 32, 23, 28, 44, 34 };
		Level_WorstTime = new int[]{ 30, 30, 30, 120, 60, 30, 50, 50, 55, 35, 50, 50, 60, 120, 120, 120, 60, 60, 120, 120 };
		CoinDelay_Array = new int[]{ 10, 10, 10, 10, 10, 17, 20, 17, 18, 15, 23, 21, 20, 21, 30, 35, 18, 20, 27, 27 };
		
		levelName = (Texture2D)Resources.Load("Names/l"+(level-3), typeof(Texture2D));
		
		string car_name = PlayerPrefs.GetString("selected_car", string.Empty);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		PlayerPrefs.SetFloat("gametime", 2000f);
		
		sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));
		sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
		sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
		sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
		sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
		sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
		sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

		GameObject[] allCars = GameObject.FindGameObjectsWithTag("Cars");
		
		// Deactivates every car tagged "Cars" except the saved one, so only the player's car stays
		// active.
		foreach (GameObject tempCar in allCars){
			if(tempCar.name == car_name){
				selectedCar = GameObject.Find(car_name);
			}
			else{
				tempCar.SetActive(false);
			}
		}
		
		selectedCar.SetActive(true);
		// Parenting makes this object's transform move with the car.
		transform.parent = selectedCar.transform;
		smoothFollowScript = (SmoothFollow)MainCamera.gameObject.GetComponent("SmoothFollow");
		inseideCamera = GameObject.FindGameObjectWithTag("innerCam").camera;
		gameObject.AddComponent(typeof(AudioSource));
		mainsource = gameObject.GetComponent<AudioSource>();
		//1 linear sound
		//0 logarithmic
		mainsource.rolloffMode = AudioRolloffMode.Linear;
		mainsource.playOnAwake = false;
		cars_array = new ArrayList();
		totalcash = PlayerPrefs.GetInt("score", 0);
		totalcoins = 0;
		PlayerPrefs.SetInt("car1", 1);
		prefab_timer = new GameObject("Timer");
		prefab_timer.AddComponent("Timer");
		prefab_game_timer = new GameObject("GameTimer");
		prefab_game_timer.AddComponent("GameTimer");
		// Each scene range gets its own timer length.
		if(level <= 8){
			totalTime = 60;
			gameTimer = CreateGameTimer(totalTime);
		}
		if(level > 8 && level <= 15){
			totalTime = 70;
			gameTimer = CreateGameTimer(totalTime);
		}
		if(level > 15 && level <=24){
			totalTime = 90;
			gameTimer = CreateGameTimer(totalTime);
		}
		prefab_game_timer.SetActive(false);
		prefab_timer.SetActive(false);
		// Each dialog raises events for its buttons. The handlers below run the pause, restart,
		// exit and next-level flows.
		gameGUI = new GameGUI();
		gameGUI.MainMenu_Button_Pause_OnClick += MainMenu_Button_Pause_OnClick;
		gameOverDialog = new GameOverDialog();
		gameOverDialog.Button_Restart_OnClick += Button_Restart_OnClick;
		gameOverDialog.Button_MainMenu_OnClick += Button_MainMenu_OnClick;
		gameOverDialog.Button_Next_OnClick += Button_Next_OnClick;
		gameOverDialog.Audio_Star += Audio_Star;
		pauseDialog = new GamePauseDialog();
		pauseDialog.Button_Restart_OnClick += Button_Restart_OnClick;
		pauseDialog.Button_Resume_OnClick += Button_Resume_OnClick;
		pauseDialog.Button_MainMenu_OnClick += Button_MainMenu_OnClick;		
	    exitDialog = new ConfirmationExitDialog();
		exitDialog.Exit_Button_Yes_OnClick += Exit_Button_Yes_OnClick;
		exitDialog.Exit_Button_No_OnClick += Exit_Button_No_OnClick;
	    restartDialog = new ConfirmationRestartDialog();
		restartDialog.Restart_Button_Yes_OnClick += Restart_Button_Yes_OnClick;
		restartDialog.Restart_Button_No_OnClick += Restart_Button_No_OnClick;		
		gameObject.AddComponent("SpritesheetAnimation");
		life = 1;
		
		// Coins exist only from table index 5 (scene index 9) on. A level whose saved box count is
		// already 3 hides its coin. Otherwise the coin's timer is set to 10 plus the table delay,
		// for example 10 + 17 = 27 at index 5.
		if((level -4 >= 5)){	
			coin = GameObject.FindGameObjectWithTag("Coin");	
			if((PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4),0))>=3){
				coin.SetActive(false);
			}else{
				coinScript = (CoinScript)coin.GetComponent("CoinScript");		
				coinScript.SetTimer(CreateTimer(10 + CoinDelay_Array[level-4]));
				coinScript.Coin_Tick += Coin_Tick;	
			}			
		}				
		bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));		
		skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));		
		// ResetGame replaces the totalcash value read above with the saved cash value.
		ResetGame();		
		transform.tag = "GamePlay";

		// Slides the level label in. When the tween ends, iTween calls f1 by name on this object,
		// and f1 chains on to f2.
		iTween.MoveTo(label, iTween.Hash("x",Utils.getX(.200f),"easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", gameObject));
		skin_font.label.fontSize = (int)Utils.getY(20f);
		
		// Scales the loading indicator's x position by 480/800 and by the screen aspect ratio. For
		// example, x = 100 on a 1280x720 screen becomes 60 * 1280 / 720, about 106.7.
		loading.transform.localPosition = new Vector3((loading.transform.localPosition.x*480/800)*Screen.width/Screen.height, loading.transform.localPosition.y, loading.transform.localPosition.z);	
	}
	
	/// <summary>
	/// Second intro step. It slides the label away after a 2 second delay, plays the ignition sound
	/// and chains to f2. iTween calls it by name, so renaming it breaks the intro.
	/// </summary>
	public void f1(){
		iTween.MoveTo(label, iTween.Hash("x",Utils.getX(2f),"easetype", "easeInOutBack","delay",2f, "oncomplete", "f2", "oncompletetarget", gameObject));
		audio.PlayOneShot(sound_ignition);
	}
	
	
	
	/// <summary>
	/// Final intro step: it starts the level clock and allows pausing.
	/// </summary>
	private void f2() {		
		gameTimer.StartTime();
		isGameStarted = true;		
	}
	
	/// <summary>
	/// Receives the coin count from CoinScript for the HUD and for the coin box checks.
	/// </summary>
	private void Coin_Tick(int coins){
		totalcoins = coins;
	}
	
	private void Audio_Star(){		
		audio.PlayOneShot(sound_star);
	}
	
	/// <summary>
	/// Returns true in every case, so a crash always takes the game-over path in
	/// SetGameOverWithCrash.
	/// </summary>
	private bool DecreaseLife(){
		return true;
	}
	
	/// <summary>
	/// Shows the loading overlay and hands over to loadCarUnlockDialog. That method either opens
	/// the unlock offer or loads the next scene.
	/// </summary>
	private void Button_Next_OnClick() {
		loading.SetActive(true);
		Play_ButtonClickSound();
		gameOverDialog.Hide();
		loadCarUnlockDialog();
	}
	
	/// <summary>
	/// After game over, this reloads the scene at once. During play, it swaps the pause dialog for
	/// the restart confirmation.
	/// </summary>
	private void Button_Restart_OnClick() {
		if (isGameOver){
			loading.SetActive(true);
			gameOverDialog.Hide();
			gameTimer.Pause();
			StopGameObjects(false);
			Application.LoadLevel(Application.loadedLevel);
			if(openDoor.patientEntered){
				smoothFollowScript.SetTarget(selectedCar.transform);
				smoothFollowScript.distance = 30f;
			}else{
				smoothFollowScript.SetTarget(openDoor.patient.transform);
				smoothFollowScript.distance = 10f;
			}
		}
		else{				
			restartDialog.Show();
			pauseDialog.Hide();
		}
	}	
	
	/// <summary>
	/// Restores the listener volume, then reloads the current scene.
	/// </summary>
	private void Restart_Button_Yes_OnClick() {
		loading.SetActive(true);
		AudioListener.volume =100f;
		Play_ButtonClickSound();		
		Application.LoadLevel(Application.loadedLevel);
	}	
	
	/// <summary>
	/// Goes back from the restart confirmation to the pause dialog.
	/// </summary>
	private void Restart_Button_No_OnClick() {		
		Play_ButtonClickSound();		
		restartDialog.Hide();
		pauseDialog.Show();
	}	
	
	/// <summary>
	/// After game over, this goes straight to scene 0. During play, it swaps the pause dialog for
	/// the exit confirmation.
	/// </summary>
	private void Button_MainMenu_OnClick() {
		Play_ButtonClickSound();
		if (isGameOver){
			loading.SetActive(true);			
			// The rateus counter goes up with each return to the main menu, unless it holds -1,
			// which is left as it is.
			if(PlayerPrefs.GetInt("rateus", 0) != -1){
				PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
			}			
			PlayerPrefs.SetInt("ad_flag",2);
			PlayerPrefs.Save();
			Application.LoadLevel(0);				
		}
		else{
			exitDialog.Show();
			pauseDialog.Hide();
		}
		
	}
	
	/// <summary>
	/// Clears the pause flag, then restarts the clocks and car scripts that PauseGame stopped.
	/// </summary>
	private void Button_Resume_OnClick() {
		Play_ButtonClickSound();
		AudioListener.volume =100f;
		pauseDialog.Hide();
		isGamePaused = false;
		ResumeGame();
	}
	
	/// <summary>
	/// Does nothing until the intro finishes. After that, it shows an interstitial ad and the pause
	/// dialog and stops the game. Update also calls it on Escape.
	/// </summary>
	private void MainMenu_Button_Pause_OnClick() {
		if (isGameStarted){
			AdMob.showInterstitial();
			AudioListener.volume =100f;
			Play_ButtonClickSound();
			pauseDialog.Show();
			isGamePaused = true;
			PauseGame();
		}
	}
	
	
	/// <summary>
	/// Same exit to scene 0 that Button_MainMenu_OnClick uses after game over.
	/// </summary>
	private void Exit_Button_Yes_OnClick() {
		loading.SetActive(true);
		Play_ButtonClickSound();
		if(PlayerPrefs.GetInt("rateus", 0) != -1){
			PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
		}		
		PlayerPrefs.SetInt("ad_flag",2);
		PlayerPrefs.Save();
		Application.LoadLevel(0);
	}
	
	private void Exit_Button_No_OnClick() {
		Play_ButtonClickSound();
		exitDialog.Hide();
		pauseDialog.Show();
	}
	
	/// <summary>
	/// Pauses the level clock and the car scripts, and also the coin timer when the level has an
	/// active coin. ResumeGame undoes the same three steps.
	/// </summary>
	private void PauseGame() {
		gameTimer.Pause();		
		StopGameObjects(true);
		// The level test comes first, so coin is only read on levels where Start looked it up.
		if((level -4 >= 5) && (coin.activeSelf)){
			coinScript.GetTimer().pause();
		}
	}
	
	private void ResumeGame() {
		gameTimer.Resume();
		if((level -4 >= 5) && (coin.activeSelf)){
			coinScript.GetTimer().resume();
		}
		StopGameObjects(false);
	}
	
	/// <summary>
	/// Sends Pause with the flag, by message, to the car's Rotation and CarController components.
	/// </summary>
	private void StopGameObjects(bool stop){
		selectedCar.GetComponent("Rotation").SendMessage("Pause", stop);
		selectedCar.GetComponent("CarController").SendMessage("Pause", stop);
	}
	
	
	
	private void RateUs_Button_Sure_OnClick() {
		Play_ButtonClickSound();
	}
	
	private void Button_Continue_OnClick() {
		Play_ButtonClickSound();
		
	}
	
	/// <summary>
	/// Ends the run. val 0 is a crash, 1 a finished level and 2 a failure. Each of the three stops
	/// the car, shows the game over dialog and may show an ad on Android. Only val 1 saves cash,
	/// level progress, best time, stars and coin boxes.
	/// </summary>
	public void SetGameOverWithCrash(int val) {
		int gtime = gameTimer.GetElapsedTime();
		// Stores the elapsed seconds both as text and split into minutes and seconds; 75 gives "75
		// sec", mm 1 and ss 15.
		PlayerPrefs.SetString("time", gtime+" sec");
		PlayerPrefs.SetInt("mm",gtime/60);
		PlayerPrefs.SetInt("ss",gtime%60);
		Handheld.Vibrate();
		
		// Score is 100 per level number, plus a time bonus, plus the car score, plus a lives bonus
		// from table index 5 on. For scene 5 with worst time 30 and 20 seconds elapsed: 200 +
		// (10/60)*100 = 216 with car score 0. A time past the worst time makes the bonus negative.
		int levelScore = (Application.loadedLevel-3)*100;
		float collectiveTimeScore = ((Level_WorstTime[Application.loadedLevel-4] - gtime)/ 60f)*100f;
		int totalCarScore = PlayerPrefs.GetInt("carscore");
		
		// Indexed by life-1, so the life of 1 set in Start gives 25.
		int[] livesScore = new int[]{ 25 , 50 , 100 , 100 , 100 ,100 };
		
		// Table indexes 0 to 4 get no lives bonus.
		if(Application.loadedLevel-4 <= 4){
			score = levelScore + (int)collectiveTimeScore + totalCarScore ;
		}else{ 
			if(life > 0){				
				score = levelScore + (int)collectiveTimeScore + livesScore[life-1] + totalCarScore ;
			}else{
				// A life of 0 or less uses the first entry, which keeps the index in range.
				score = levelScore + (int)collectiveTimeScore + livesScore[0] + totalCarScore ;
			}
		}
		
		bool ShowChartBoost = false;
		
		if(val == 0){			
			iTween.ShakeRotation(gameObject, iTween.Hash("x",1f,"y",1f,"time",1f));
			iTween.ShakePosition(gameObject, iTween.Hash("x",.1f,"y",.1f,"time",.5f));
			if (DecreaseLife()){	
				selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
				StopGameObjects(true);
				isCrashed = true;
				isGameOver = true;				
				gameOverDialog.Show(val,0);	
				audio.PlayOneShot(sound_fail);
				// A crash records zero cash for this level.
				PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4),0);
				PlayerPrefs.Save();
				ShowChartBoost = true;
			}
		}else if(val == 1){			
			StopGameObjects(true);
			// The saved cash gains ten times the score. For example, a score of 216 adds 2160.
			PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + score*10);				
			// Raises level progress only when this level is at or beyond the highest saved, so
			// replaying an earlier level leaves it unchanged.
			if(PlayerPrefs.GetInt("levels",1) <= Application.loadedLevel-3){
				PlayerPrefs.SetInt("levels", Application.loadedLevel-3 + 1);
			}
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4),(score*10));
			PlayerPrefs.Save();
			isGameOver = true;
			isCrashed = false;
			
			// Star thresholds are the table seconds. For index 0: best is 15 and worst is 30, so
			// 15 or less earns 3 stars, 16 to 22 earns 2 (the midpoint 15+(30-15)/2) and anything
			// above earns 1.
			int besttime = Level_BestTime[level-4];
			int worsttime = Level_WorstTime[level-4];			
			// The first finish stores its time, and later finishes keep the smaller value, so
			// time_level holds the fastest time.
			if(PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4),-1) == -1){
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4),gtime);
				PlayerPrefs.Save();
			}			
			if(gtime < PlayerPrefs.GetInt("time_level"+(Application.loadedLevel-4),0)){				
				PlayerPrefs.SetInt("time_level"+(Application.loadedLevel-4),gtime);
				PlayerPrefs.Save();				
			}
			
			
			if(gtime <= besttime){
				gameOverDialog.Show(val,3);				
				if((level -4 >= 5)){
					// Boxes only go up. A level already at this box count is not paid again, and
					// at least one coin must have been collected. A jump from a lower count still
					// adds the full amount: 300 here, not the difference.
					if((PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4),0))<3 && (totalcoins >= 1)){
						PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4),3);
						PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4),300);
						PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins")+300));
					}					
				}
				// Saved stars only go up.
				if((PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0))<3){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4),3);
				}
				
			}else if(gtime <= besttime + (worsttime - besttime)/2){
				gameOverDialog.Show(val,2);
				if((level -4 >= 5)){
					if((PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4),0))<2 && (totalcoins >= 1)){
						PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4),2);
						PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4),200);
						PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins")+200));
					}					
				}
				if((PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0))<2){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4),2);
				}
			}else if(gtime > besttime + (worsttime - besttime)/2){
				gameOverDialog.Show(val,1);
				if((level -4 >= 5)){
					if((PlayerPrefs.GetInt("box_level"+(Application.loadedLevel-4),0))<1 && (totalcoins >= 1)){
						PlayerPrefs.SetInt("box_level"+(Application.loadedLevel-4),1);
						PlayerPrefs.SetInt("coins_level"+(Application.loadedLevel-4),100);
						PlayerPrefs.SetInt("coins", (PlayerPrefs.GetInt("coins")+100));
					}					
				}
				if((PlayerPrefs.GetInt("level_star"+(Application.loadedLevel-4),0))<2){
					PlayerPrefs.SetInt("level_star"+(Application.loadedLevel-4),1);
				}
			}
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			
			PlayerPrefs.Save();
			ShowChartBoost = true;
			audio.PlayOneShot(sound_win);
		}else if(val == 2){
			PlayerPrefs.SetInt("cash_level"+(Application.loadedLevel-4),0);
			PlayerPrefs.Save();
			audio.PlayOneShot(sound_fail);
			StopGameObjects(true);
			gameOverDialog.Show(val,0);
			selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
			
			ShowChartBoost = true;
		}
		
		// The ad call only happens on Android, and only after one of the three known results.
		if (ShowChartBoost && (Application.platform == RuntimePlatform.Android)){
			AdNetwork.showChartboost("Default");
			Debug.Log("*** Chartboost Interstitial() Called  ");
		}
		
		PlayerPrefs.Save();
	}
	
	
	/// <summary>
	/// Passes the openDoor start signal to the car once, then places the follow camera. Before the
	/// patient enters, it frames the patient at distance 8 and height 10. Afterwards it follows the
	/// car at distance 12. Each Detection.play signal switches from the inside camera to the main
	/// one and targets the reverse animation at distance 18.
	/// </summary>
	void Update () {
		if(openDoor.ReadyToDrive){
			selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
			// Cleared right after sending, so the car gets the start message only once.
			openDoor.ReadyToDrive = false;
		}
		
		if(openDoor.patientEntered){
			smoothFollowScript.SetTarget(selectedCar.transform);
			if(Detection.play){
				if(inseideCamera.gameObject.activeSelf == true){
					inseideCamera.gameObject.SetActive(false);
					MainCamera.gameObject.SetActive(true);
				}
				smoothFollowScript.SetTarget(reverseAnimation.transform);
				smoothFollowScript.distance = 18f;
				smoothFollowScript.height = 4f;
				// Cleared so the reverse setup happens once. On the next frame the target goes
				// back to the car at distance 12.
				Detection.play = false;				
			}else{
				smoothFollowScript.distance = 12f;
				smoothFollowScript.height = 4f;
			}			
		}else{
			smoothFollowScript.SetTarget(openDoor.patient.transform);
			smoothFollowScript.distance = 8f;
			smoothFollowScript.height = 10f;	
		}
				
		// Escape works as the pause button only while the run is not over.
		if (!isGameOver && Input.GetKeyDown(KeyCode.Escape)) {
			MainMenu_Button_Pause_OnClick();
		}
		
	}
	
	/// <summary>
	/// Clones the Timer template, sets its duration and returns the new component.
	/// </summary>
	private Timer CreateTimer(int delay_){
		GameObject newtimer = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);		
		Timer t = (Timer)newtimer.GetComponent("Timer");
		t.SetTimeDuration(delay_);
		return t;
	}
	
	/// <summary>
	/// Same as CreateTimer, but for the GameTimer template.
	/// </summary>
	private GameTimer CreateGameTimer(int delay_){
		GameObject newtimer = (GameObject)Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);		
		GameTimer t = (GameTimer)newtimer.GetComponent("GameTimer");
		t.SetTimeDuration(delay_);
		return t;
	}	
	
	/// <summary>
	/// Draws the HUD cash and coin counts, then each dialog flagged as shown over a full-screen
	/// bg_transparent backdrop. In the unlock flow, the purchase dialog takes priority while it is
	/// shown; otherwise GUI_CarUnlock draws while showUnlockDialog is above 0.
	/// </summary>
	private void OnGUI() {
		gameGUI.OnGUI();
		GUI.skin = skin_font;
		skin_font.label.normal.textColor = Color.red;
		
		GUI.Label(new Rect(Utils.getX(85f), Utils.getY(73f), 200f, 100f), ""+totalcash);
		GUI.Label(new Rect(Utils.getX(85f), Utils.getY(135f), 200f, 100f), ""+totalcoins);
		
		GUI.depth = 1;
		if (gameOverDialog.isShown) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),bg_transparent);
			gameOverDialog.OnGUI();
		}
		if (pauseDialog.isShown) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			pauseDialog.OnGUI();
		}		
		if (exitDialog.isShown) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			exitDialog.OnGUI();
		}
		if (restartDialog.isShown) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
			restartDialog.OnGUI();
		}				
		
		if(unlockCarDialog != null){
			if(unlockCarDialog.isShown){
				unlockCarDialog.OnGUI();
			}else if(showUnlockDialog>0){
				GUI_CarUnlock();
			}
		}
		
		if (showHintDialog){
			GUI_CarHint();
		}
	}
	
	/// <summary>
	/// Pauses the game and may pick a hint image from the car number and the table level index. The
	/// branches are checked in order, so bus4 only applies to car 3 past index 16; lower cars past
	/// index 9 match bus3 first. With no hint, the label intro plays again from f1.
	/// </summary>
	private void LoadHintDialog(){
		texture_Bike = null;
		skin_font_hint = (GUISkin)Resources.Load("GUISkins/Hint/Skin_Font", typeof(GUISkin));
		skin_font_hint.label.fontSize = (int)Utils.getX(20f);
		
		int currentLevelNo = Application.loadedLevel-4;
		// The car number is the last character of its name, so "car2" gives 2. A name ending in a
		// non-digit makes int.Parse throw.
		int carNo = int.Parse(selectedCar.name[selectedCar.name.Length-1].ToString());
		
		if ( (carNo < 2) && (currentLevelNo > 4) && (currentLevelNo <= 9)){
			texture_Bike = (Texture2D)Resources.Load("Help/bus2", typeof(Texture2D));
			showHintDialog = true;
		}else if((carNo < 3) && (currentLevelNo > 9)){
			texture_Bike = (Texture2D)Resources.Load("Help/bus3", typeof(Texture2D));
			showHintDialog = true;
		}else if((carNo < 4)&&(currentLevelNo > 16)) {
			texture_Bike = (Texture2D)Resources.Load("Help/bus4", typeof(Texture2D));
			showHintDialog = true;
		}
		
		if (showHintDialog){			
			button_Ok = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_Ok", typeof(GUISkin));
			button_GetIt = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_GetIt", typeof(GUISkin));
			texture_dialog_carHint = (Texture2D)Resources.Load("Help/dialog_can_hint", typeof(Texture2D));
			PauseGame();
			PlayerPrefs.SetInt("level_play_count"+level, 0);
		}else{
			PauseGame();
			float myX = 0.2f;
			label.transform.localPosition = new Vector3(myX,label.transform.localPosition.y,label.transform.localPosition.z);
			iTween.MoveTo(label, iTween.Hash("x",Utils.getX(myX),"easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", gameObject));
		}
	}
	
	/// <summary>
	/// Asks CarSelectionSceneScript.checkCarUnlock with the saved cash and coins. A non-empty name
	/// opens step 1 of the unlock offer, reading the image name and costs from PlayerPrefs keys
	/// prefixed checkCarUnlock_. An empty result loads the next scene instead.
	/// </summary>
	private void loadCarUnlockDialog(){
		
		if( (unlockedName = CarSelectionSceneScript.checkCarUnlock(PlayerPrefs.GetInt("cash",0), PlayerPrefs.GetInt("coins",0)) ) != string.Empty){
			showUnlockDialog = 1;
			texture_dialog_carUnlock = (Texture2D)Resources.Load("Help/dialog_can_unlock", typeof(Texture2D));
			texture_dialog_useit = (Texture2D)Resources.Load("Help/dialog_useit", typeof(Texture2D));
			button_UnlockIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UnlockIt", typeof(GUISkin));
			button_Dismiss = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Dismiss", typeof(GUISkin));
			button_UseIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UseIt", typeof(GUISkin));
			button_Later = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Later", typeof(GUISkin));
			
			texture_Bike = (Texture2D)Resources.Load("Help/"+PlayerPrefs.GetString("checkCarUnlock_Name"), typeof(Texture2D));
			unlockedCash = PlayerPrefs.GetInt("checkCarUnlock_Cash");
			unlockedCoins = PlayerPrefs.GetInt("checkCarUnlock_Coins"); 
			
			unlockCarDialog = new UnlockCarDialog();
			unlockCarDialog.UnlockCar_Yes_OnClick += UnlockCar_Yes_OnClick;
			unlockCarDialog.UnlockCar_No_OnClick += UnlockCar_No_OnClick;
		}else{
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}	
	
	/// <summary>
	/// Marks the car unlocked under both its name and its car number key, deducts the cost and
	/// moves the offer to the use-it step. Each balance is floored at zero: cash 500 against a cost
	/// of 800 leaves 0, not -300.
	/// </summary>
	public void UnlockCar_Yes_OnClick() {
		audio.PlayOneShot(sound_coinMixer);
		PlayerPrefs.SetInt(unlockedName, 1);
		totalcash = PlayerPrefs.GetInt("cash") - unlockedCash;
		totalcoins = PlayerPrefs.GetInt("coins") - unlockedCoins;
		
		// The conditional also sets the field to 0, so the HUD shows the floored value.
		PlayerPrefs.SetInt("cash",totalcash<0 ? totalcash=0 : totalcash);
		PlayerPrefs.SetInt("coins",totalcoins<0 ? totalcoins=0 : totalcoins);
		PlayerPrefs.SetInt("car"+PlayerPrefs.GetInt("checkCarUnlock_car"),1);
		showUnlockDialog = 2;
		PlayerPrefs.Save();
		
		unlockCarDialog.Hide();
	}	
	
	/// <summary>
	/// Closes the purchase dialog. showUnlockDialog stays 1, so OnGUI shows the unlock offer again.
	/// </summary>
	public void UnlockCar_No_OnClick() {		
		unlockCarDialog.Hide();
		
		Play_ButtonClickSound();
	}
	
	
	/// <summary>
	/// Centers the dialog by subtracting half its Utils-scaled size from the screen center. In step
	/// 1, Dismiss loads the next scene and Unlock opens the purchase dialog. In step 2, Dismiss
	/// loads the next scene and Use it saves the new car's settings first.
	/// </summary>
	private void GUI_CarUnlock(){
		float x = (Screen.width/2) - Utils.getX(texture_dialog_carUnlock.width)/2f;
		float y = (Screen.height/2) - Utils.getY(texture_dialog_carUnlock.height)/2f;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),bg_transparent);
		
		if(showUnlockDialog == 1){
			GUI.DrawTexture(new Rect(x, y, Utils.getX(texture_dialog_carUnlock.width), Utils.getY(texture_dialog_carUnlock.height)), texture_dialog_carUnlock);	
			GUI.DrawTexture(new Rect(x+Utils.getX(40f), y+Utils.getY(70f), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);		
			
			GUI.skin = button_Dismiss;
			if (GUI.Button(new Rect(x+Utils.getX(230f), y+Utils.getY(280f), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), "")) {
				Play_ButtonClickSound();
				Application.LoadLevel(Application.loadedLevel+1);
			}
			GUI.skin = button_UnlockIt;
			if (GUI.Button(new Rect(x+Utils.getX(80f), y+Utils.getY(280f), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), "")) {
				Play_ButtonClickSound();
				showHintDialog = false;
				unlockCarDialog.Show();
			}
			
			GUI.skin = skin_font_hint;
			GUI.Label(new Rect(x+Utils.getX(280f), y+Utils.getY(100f), 200f, 100f), unlockedCash+"");
			GUI.Label(new Rect(x+Utils.getX(280f), y+Utils.getY(145f), 200f, 100f), unlockedCoins+"");
		}
		if(showUnlockDialog == 2){
			GUI.DrawTexture(new Rect(x, y, Utils.getX(texture_dialog_useit.width), Utils.getY(texture_dialog_useit.height)), texture_dialog_useit);	
			
			GUI.skin = button_Dismiss;
			if (GUI.Button(new Rect(x+Utils.getX(240f), y+Utils.getY(270f), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), "")) {
				Play_ButtonClickSound();
				Application.LoadLevel(Application.loadedLevel+1);
			}
			GUI.skin = button_UseIt;
			if (GUI.Button(new Rect(x+Utils.getX(70f), y+Utils.getY(270f), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), "")) {
				Play_ButtonClickSound();
				showHintDialog = false;
				Debug.Log(PlayerPrefs.GetInt("checkCarUnlock_car"));
				// Copies each checkCarUnlock_ value into the matching plain key, for example
				// checkCarUnlock_steer into steer.
				PlayerPrefs.SetString("selected_car", PlayerPrefs.GetString("checkCarUnlock_selected_car"));
				PlayerPrefs.SetInt("steer", PlayerPrefs.GetInt("checkCarUnlock_steer"));
				PlayerPrefs.SetInt("engine", PlayerPrefs.GetInt("checkCarUnlock_engine"));
				PlayerPrefs.SetInt("carscore",	PlayerPrefs.GetInt("checkCarUnlock_carscore"));
				PlayerPrefs.SetInt("fourwheeldrive",	PlayerPrefs.GetInt("checkCarUnlock_fourwheeldrive"));
				PlayerPrefs.Save();
				
				Application.LoadLevel(Application.loadedLevel+1);
			}
		}
	}	
	
	/// <summary>
	/// Draws the hint with a horizontally centered OK button. OK clears both dialog flags and plays
	/// the label intro again starting at f1.
	/// </summary>
	private void GUI_CarHint(){
		float x = (Screen.width/2) - Utils.getX(texture_dialog_carHint.width)/2f;
		float y = (Screen.height/2) - Utils.getY(texture_dialog_carHint.height)/2f;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
		
		
		GUI.DrawTexture(new Rect(x, y, Utils.getX(texture_dialog_carHint.width), Utils.getY(texture_dialog_carHint.height)), texture_dialog_carHint);
		GUI.DrawTexture(new Rect(x+Utils.getX(100f), y+Utils.getY(170f), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);
		
		GUI.skin = button_Ok;
		if (GUI.Button(new Rect((Screen.width/2)-(Utils.getX(button_Ok.button.active.background.width)/2), y+Utils.getY(240f), Utils.getX(button_Ok.button.active.background.width), Utils.getY(button_Ok.button.active.background.height)), "")) {
			Play_ButtonClickSound();
			showHintDialog = false;
			showUnlockDialog = 0;
			iTween.MoveTo(label, iTween.Hash("x",Utils.getX(.200f),"easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", gameObject));
		}
	}
	
	/// <summary>
	/// Plays the shared click sound through the AudioSource that Start added.
	/// </summary>
	private void Play_ButtonClickSound(){
		audio.PlayOneShot(sound_touch);
	}	
}
