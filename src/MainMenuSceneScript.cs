/*
 * Runs the main menu scene. Start registers the Android exit dialog, shows the rate-us dialog when
 * PlayerPrefs flags it, picks the music and sound button art from saved settings, and wires four
 * scene buttons to click handlers by name. While the rate-us dialog is open, the static
 * disableButtons flag is set so other scripts can ignore presses, and both dialog handlers clear
 * it. Update sends the Android back key to an interstitial and then the exit dialog.
 */
using UnityEngine;

public class MainMenuSceneScript : MonoBehaviour {

	RateUsDialog rateusDialog;
	
	//Skins
    public Texture2D background_mainMenu;
    public Texture2D mainMenu_logo;

	public GUISkin skin_mainmenu_music;
	public GUISkin skin_mainmenu_sound;
    public GUISkin skin_mainmenu_play;
	public GUISkin skin_mainmenu_coinshop;
	public GUISkin skin_mainmenu_help;
	public GUISkin skin_mainmenu_more;
	public GUISkin skin_mainmenu_topapps;
	public GUISkin skin_mainmenu_feedback;

	private bool trig;
	private float time;
	
	public AudioClip sound_touch;

	public Texture2D light1;

	//for iTween
	GameObject PlayButton,FeedbackButton,MoreButton,TopappsButton;

	public static bool disableButtons = false;
	
	AudioClip mainmenu;

    AndroidJavaClass exitClass;
    AndroidJavaObject exitClassObject;

	void OnApplicationQuit()
	{
	}
	
	void UnlockAll()
	{
		// 20 matches the level count in the level selection scene, so every level lock is lifted.
		PlayerPrefs.SetInt("levels",20);
		
		// Sets car1 through car4, four keys in all.
		for(int i=1;i<=4;i++)
		{
			PlayerPrefs.SetInt("car"+i,1);
		}
		
		PlayerPrefs.SetInt("unlock_all", 1);
		PlayerPrefs.Save();
	}
	
	// Use this for initialization
	void Start () 
    {
		// The exit dialog object created here is used by Update on Android, so this must run
		// first.
		if(Application.platform == RuntimePlatform.Android)
		{

			exitClass = new AndroidJavaClass("com.unity.exitdialog.MainActivity");
			exitClassObject = exitClass.CallStatic<AndroidJavaObject>("instance");
			exitClassObject.Call ("CreateExitDialog");
		}
		// Analytics only start on a real Android device, not in the editor.
		if(Application.platform ==  RuntimePlatform.Android && !Application.isEditor)
		{
			FlurryAgent.Instance.onStartSession (AdNetworkID_Android.FLURRY_ID);
		}
        disableButtons = false;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		rateusDialog = null;
		// The dialog only appears when the stored value is exactly 2. It is reset to 0 first, so
		// it shows once until other code sets 2 again.
		if(PlayerPrefs.GetInt("rateus",0)==2 && PlayerPrefs.GetInt("rateus",0)!=-1){
			
			PlayerPrefs.SetInt("rateus",0);
			
			rateusDialog = new RateUsDialog();
			rateusDialog.RateUs_Button_Later_OnClick += RateUs_Button_Later_OnClick;
			rateusDialog.RateUs_Button_Sure_OnClick += RateUs_Button_Sure_OnClick;
			rateusDialog.Show();
			
			time = Time.time;
			
			 disableButtons = true;
		}

        // Music and sound both default to on (1) when no value is saved.
        if (PlayerPrefs.GetInt("music", 1) == 1)
        {
            skin_mainmenu_music.button.normal.background = (Texture2D) Resources.Load(" MainMenu/sound1", typeof(Texture2D));
            skin_mainmenu_music.button.active.background = (Texture2D) Resources.Load(" MainMenu/sound1", typeof(Texture2D));
        }
        else
        {
            skin_mainmenu_music.button.normal.background = (Texture2D)Resources.Load("Score Board/score_sound1", typeof(Texture2D));
            skin_mainmenu_music.button.active.background = (Texture2D)Resources.Load("Score Board/score_sound1", typeof(Texture2D));
        }
		
		if(PlayerPrefs.GetInt("sound",1)==1)
		{
			skin_mainmenu_sound.button.normal.background = (Texture2D) Resources.Load("Score Board/score_sound1",typeof(Texture2D));
			skin_mainmenu_sound.button.active.background = (Texture2D) Resources.Load("Score Board/score_sound1",typeof(Texture2D));
		}
		else
		{
			skin_mainmenu_sound.button.normal.background = (Texture2D) Resources.Load(" MainMenu/sound1",typeof(Texture2D));
			skin_mainmenu_sound.button.active.background = (Texture2D) Resources.Load(" MainMenu/sound1",typeof(Texture2D));
		}
		
		PlayerPrefs.SetInt("ads",1);
		PlayerPrefs.Save();

		// Each of these four objects must exist in the scene and carry a Button component, or
		// Start throws.
		GameObject.Find("PlayButton").GetComponent<Button>().TouchDown_Click_Event += Play_ButtonClick;
		GameObject.Find("FeedbackButton").GetComponent<Button>().TouchDown_Click_Event += Feedback_ButtonClick;
		GameObject.Find("MoreButton").GetComponent<Button>().TouchDown_Click_Event += More_ButtonClick;
		GameObject.Find("TopappsButton").GetComponent<Button>().TouchDown_Click_Event += Topapps_ButtonClick;

		//for iTween
		PlayButton = GameObject.Find("PlayButton");
		FeedbackButton = GameObject.Find("FeedbackButton");
		MoreButton = GameObject.Find("MoreButton");
		TopappsButton = GameObject.Find("TopappsButton");

		AdNetworkID_Android.LoadAdNetworks();
		AdNetworkID_Android.loadMainMenu();
	}
	//for iTween
	public void f1()
	{
		// Tilts the play button to 10 degrees on z over 2 s with a bouncing ease, then swings back
		// and forth without end.
		iTween.RotateTo(PlayButton,iTween.Hash("rotation",new Vector3(0, 0, 10),"time", 2.0f,"easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.pingPong));
	}
	
	void Play_ButtonClick()
	{
		Play_ButtonClickSound();
		Application.LoadLevel(1);
	}

	void Feedback_ButtonClick()
	{
		Play_ButtonClickSound();

		AndroidJavaClass emailClass = new AndroidJavaClass("com.oas.emailcompose.EmailActivity");
		AndroidJavaObject emailClassObject = emailClass.CallStatic<AndroidJavaObject>("instance");
		// Passes subject, package name, version and address to the Java email helper; this only
		// works where that Android class exists.
		emailClassObject.Call("sendEmail",AdNetworkID_Android.EMAIL_SUBJECT, AdNetworkID_Android.PACKAGE_NAME, AdNetworkID_Android.EMAIL_VERSION, AdNetworkID_Android.EMAIL_ID);

	}
	
	void More_ButtonClick () 
	{
        Play_ButtonClickSound();
		Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
	}

	void Store_ButtonClick()
	{
		Play_ButtonClickSound();
		Application.LoadLevel(3);
	}
	
	void Topapps_ButtonClick()
	{
	
		Play_ButtonClickSound();
		LeadBoltWrapper.LoadOfferWall();

	}
	
	
	// Update is called once per frame
	void Update () 
    {		
        // On Android the hardware back key reads as Escape.
        if (Input.GetKeyUp(KeyCode.Escape) && Application.platform == RuntimePlatform.Android)
        {
			AdMob.showInterstitial();

            //below line used for native Android dialog only
            exitClassObject.Call("ShowExitDialog");
        }
			
	}
	
	void OnGUI () {
		
		if(rateusDialog!=null && rateusDialog.isShown)
		{
			// Everything drawn while the dialog is up is disabled; GUI is enabled again just for
			// the dialog so only it takes input.
			GUI.enabled = false;
		}
		
		if(rateusDialog!=null && rateusDialog.isShown)
		{
			GUI.enabled = true;
			rateusDialog.OnGUI();
		}
	}

    void Play_ButtonClickSound()
    {
        audio.PlayOneShot(sound_touch);
    }
	
	void RateUs_Button_Sure_OnClick()
	{
			// Stores -1, which never matches the check for 2 in Start, so the prompt stays hidden.
			PlayerPrefs.SetInt("rateus",-1);
			PlayerPrefs.Save();
			
			rateusDialog.Hide();
			Play_ButtonClickSound();
			 disableButtons = false;
		
			Application.OpenURL("market://details?id="+AdNetworkID_Android.PACKAGE_NAME);
	}
	
	void RateUs_Button_Later_OnClick()
	{
			// Leaves the stored value alone; Start already set it to 0.
			rateusDialog.Hide();
			
			Play_ButtonClickSound();
		
		 disableButtons = false;
	}
}
