/*
 * Drives the level-picker scene. Start makes sure level 1 is unlocked, reads the unlocked count
 * from PlayerPrefs and shows a lock on every level beyond it. Update raycasts each press against
 * the back object and the level objects. An unlocked pick saves the chosen level and loads scene
 * 2, while a locked pick opens LevelLockedDialog. OnGUI draws the background, the saved time, cash
 * and stars for the selected level, and the dialog on top while it is shown.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LevelSelectionSceneScript : MonoBehaviour {

	Texture2D background1;
	Texture2D background2;
	
	public Texture2D previuos_button;
	public Texture2D next_button;
	
	Sprite selected;
	
	private Rect starRect;
	
	Texture2D texture_stats;
	
	Sprite selectedLevelbg;
	private Rect selectedLevelbgRect;
		Texture2D texture_star;
	
	float[] py;
	
	int totalLevels = 20;
	
	float y;
	float x;
	
	float offset_y;
	
	Vector3 difference;
	
	Vector3 startx;
	bool showGroup = true;
	
	
	Rect backgroundRect;
	Rect rect2;
	Rect rect3;
	Rect lockRect;
	
	int selectedIndex;
	int unlockedLevels;
	
	public bool move;
	float temp;
	
	public GameObject targetObj;
	
	public GameObject levelbackground;
		
	public GameObject back;
	
	public GameObject[] level_array;
	
	List<Texture2D> lock_array;
	
	List<Rect> rect_array;
	
	Rect touchRect;
	
	Vector2 touchCheckPosition;
	
	//Skins
	
	public GameObject[] Select;
	
	public GUISkin skin_button_back;
	
	public GUISkin skin_button_play;
	
	public GUISkin font_levelselection;
	
	LevelLockedDialog dialog;
		
	public AudioClip sound_touch;
	RaycastHit hit;
	
	int totalCash;
	int totalCoins;
	
	SpriteRenderer renderer;
	SpriteRenderer renderorigional;
	
	Sprite previous;
	
	public GameObject levelsobject;
	
	public GameObject locks;
	
	public GameObject levelloading;
	
	public GameObject LevelloadImage;

	public delegate void SoundPlay();
	
	// Use this for initialization
	void Start () {
	   
	    dialog = new LevelLockedDialog();	
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
		locks.transform.parent = levelsobject.transform;
		
		// A missing key reads as 0, so a first run stores 1 and the first level is always
		// unlocked.
		if (PlayerPrefs.GetInt("levels", 0) == 0)
			PlayerPrefs.SetInt("levels", 1);
		
		
		totalCash = PlayerPrefs.GetInt("cash");
		totalCoins = PlayerPrefs.GetInt("coins");
		
		
		unlockedLevels = PlayerPrefs.GetInt("levels");
		
		rect_array = new List<Rect> ();
		lock_array = new List<Texture2D>();
		
		background1 = (Texture2D) Resources.Load("Level Selection/bg_levelselection_background1",typeof(Texture2D));
		background2 = (Texture2D) Resources.Load("Level Selection/bg_levelselection_background2",typeof(Texture2D));
		
		texture_stats = (Texture2D) Resources.Load("Level Selection/stats",typeof(Texture2D));
		
		texture_star = (Texture2D) Resources.Load("Level Selection/smallstar",typeof(Texture2D));
		
		font_levelselection = (GUISkin) Resources.Load("GUISkins/Level Selection/Font_LevelSelection", typeof(GUISkin));
		font_levelselection.label.fontSize = (int) getX(22f);
								
		touchRect = new Rect (Utils.getX(0), Utils.getY(350), Utils.getX(800),Utils.getY(140));
		
		//background
		backgroundRect = new Rect (0, 0, Screen.width, Screen.height);	
		
		lockRect = new Rect(Utils.getX(200),Utils.getY(392),Utils.getX(32)/1.5f,Utils.getX(42)/1.5f);
		
		selectedLevelbgRect = new Rect (0,0,Utils.getX(800),Utils.getY(480));
		
		rect3 = new Rect (0,0,getX(90),getY(110));
		
		starRect = new Rect (0,0,getX(texture_star.width),getY(texture_star.height));
		
		// Child i's lock belongs to level i+1. With 3 unlocked, children 3 to 19 get locks, so
		// locks needs at least totalLevels children.
		for (int i =unlockedLevels;i<totalLevels;i++) {
		locks.transform.GetChild(i).gameObject.SetActive(true);
		}

		py = new float[level_array.Length];
				
		selectedIndex=0;
		x=0;
		// Persists the default written above even when no level is picked.
		PlayerPrefs.Save();
		
		skin_button_play.label.fontSize = (int)Utils.getX(20);

	}
	
	// Update is called once per frame
	void Update () {
		
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(!dialog.isShown){
		
		if((Input.touchCount > 0))
		{
			 var touch = Input.GetTouch(0);
			
			 if(touch.phase == TouchPhase.Moved)
			 {
				touchCheckPosition= Input.GetTouch(0).position;
			 }
			
		}
		
		// This branch is empty, so a press only acts when no release or touch end happened in the
		// same frame.
		if(Input.GetMouseButtonUp(0) || isTouchEnded())
		{	
		}
		else if(Input.GetMouseButtonDown(0) || isTouchDown())
		{
		
			
			if(Physics.Raycast(ray,out hit))
			{
			   if(hit.collider.gameObject == back)
 				{
					Play_ButtonClickSound();
		 			Application.LoadLevel(0);
				}
			}
				
				if(level_array.Length>0)
				{
					for(int i=0; i<level_array.Length; i++)
					{
						if(Physics.Raycast(ray, out hit))
						{
							// The inner loop repeats the same name test for every j. The j==0
							// guards keep the click sound to one play per press.
							for(int j=0;j<level_array.Length;j++){
								if(hit.collider.gameObject.name == level_array[i].name)
								{
									// For i=0 this loads ".../Levels/01".
									selected = (Sprite) Resources.Load("Level Selection/Levels/0"+(i+1),typeof(Sprite));
									
									renderer = levelbackground.GetComponent<SpriteRenderer>();
									renderer.sprite = selectedLevelbg;
									
								level_array[i].GetComponent<SpriteRenderer>().sprite = selected;
									
									selectedIndex = i;
								Debug.Log("sound played");	
									if(selectedIndex < unlockedLevels)
									{
										if(j==0)
											Play_ButtonClickSound();
										if(levelloading)
											showGroup=false;
										
										// Stores the index plus 4, so the third level (i=2) saves
										// 6.
										PlayerPrefs.SetInt("level",selectedIndex+4);
								        PlayerPrefs.Save();
										
										if(Application.platform ==  RuntimePlatform.Android && !Application.isEditor)
										FlurryAgent.Instance.logEvent("selected Level"+selectedIndex);
										
										LevelloadImage.SetActive(true);
										Application.LoadLevel(2);
									}
									else
									{
										if(j==0)
											Play_ButtonClickSound();
										dialog.Show();
									}									
								}
							}
						}
					}
				}
				// startx is cleared after every press, whether or not anything was hit.
				startx= Vector3.zero;
			
		}
			
		}
	
	}
	
	void OnGUI () {	
		
		if(dialog.isShown)
		{
			// Disables every control drawn below it; GUI is enabled again only to draw the dialog,
			// so the dialog alone takes input.
			GUI.enabled = false;
		}
	
		GUI.DrawTexture(backgroundRect,background2);
		
		// showGroup turns false once a level starts loading, which hides the stats panel behind
		// the loading image.
		if (selectedIndex < unlockedLevels && showGroup)
		{
		GUI.skin = font_levelselection;
		GUI.BeginGroup(new Rect(getX(0f),getY(47),getX(200),getY(250)));
		{
			GUI.DrawTexture(new Rect(getX(0f),getY(43), getX(170f),getY(75f)),texture_stats);
			
			GUI.Label(new Rect(getX(15f),getY(45),200f,100f),"Time");
			GUI.Label(new Rect(getX(15f),getY(78),200f,100f),"Cash");
			GUI.Label(new Rect(getX(77f),getY(48),200f,100f),""+PlayerPrefs.GetInt("time_level"+selectedIndex,0)+(" Sec"));
			GUI.Label(new Rect(getX(77f),getY(81),200f,100f),""+PlayerPrefs.GetInt("cash_level"+selectedIndex,0));
			
			// Stars are read per level index. A level with no saved value reads 0 and draws no
			// stars.
			int stars = PlayerPrefs.GetInt("level_star"+selectedIndex);
				
				float starX = getX(40);
				
			for(int i=0;i<stars;i++)
			{
				starRect.x = starX;
				starRect.y = getY(65);
				GUI.DrawTexture(starRect,texture_star);
				
				// Each star sits getX(65) to the right of the last, starting at getX(40) inside
				// the group.
				starX = starX + getX(65);
			}
		} 
		GUI.EndGroup();
		}
		
		GUI.skin = skin_button_play;
		
		if(dialog.isShown)
		{
			GUI.enabled = true;
			dialog.OnGUI();
		}
		
	}
	
	/// <summary>
	/// Maps a coordinate on an 800-wide layout to the screen: 400 on a 1280-wide screen gives 50%,
	/// so 640.
	/// </summary>
	float getX(float valX){ 	//converting your 800 x 480 static coordinate to dynamic position 
	
		float temp = ((valX /800)*100); 
		return (temp/100)*Screen.width;
	}
	
	/// <summary>
	/// Same as getX but against 480 rows; 240 on a 720-high screen gives 360.
	/// </summary>
	float getY(float valY){		//converting your 800 x 480 static coordinate to dynamic position 
	
		float temp = ((valY /480)*100);
		return (temp/100)*Screen.height;
	}
	
	bool isTouchDown(){
	if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Began)
					return true;
			}
			return false;
	}
	
	bool isTouchMoved(){
	if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
					return true;
			}
			return false;
	}
	
	bool isTouchEnded(){
	if(Input.touchCount > 0)
			{
				if(Input.GetTouch(0).phase == TouchPhase.Ended)
					return true;
			}
			return false;
	}
	
	bool isInBounds(Vector2 position){
		// Touch y counts up from the bottom while GUI rects count down from the top, so y is
		// flipped before the test.
		Vector2 guiPosition = new Vector2(position.x,Screen.height - position.y);
		
		return  touchRect.Contains(guiPosition);							
	}
	
	void Play_ButtonClickSound(){
		audio.PlayOneShot(sound_touch);
	}
	
	void click_event(){
		Play_ButtonClickSound();
	}
	
}
