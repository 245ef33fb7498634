/*
 * Drives each scene through scripted input and checks the result through loaded-level indexes,
 * saved PlayerPrefs, drawn GUI items and logged service lines. Tests seed PlayerPrefs before
 * loading a scene, because each scene reads its saved state on load. Do takes command strings
 * ("click", "press", "key", "axis", "wait") in order, and Said and Count search the lines logged
 * so far. Gameplay scenes start from scene 4, and per-level keys are suffixed with the scene index
 * minus 4.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>What the player can do, scene by scene.</summary>
public class SceneTests : Play
{
	[Fact]
	public void PlayLoadsLevelSelection()
	{
		Load(0);
		Do("click PlayButton");
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// Each row pairs a menu button with the exact line its service call logs, so a change to any
	/// of the four Android constants has to match both sides.
	/// </summary>
	[Theory]
	[InlineData("FeedbackButton", "Android: com.oas.emailcompose.EmailActivity.sendEmail(" + AdNetworkID_Android.EMAIL_SUBJECT + ", " + AdNetworkID_Android.PACKAGE_NAME + ", " + AdNetworkID_Android.EMAIL_VERSION + ", " + AdNetworkID_Android.EMAIL_ID + ")")]
	[InlineData("MoreButton", "OpenURL: " + AdNetworkID_Android.MORE_APPS_URL)]
	[InlineData("TopappsButton", "LeadBolt: LoadOfferWall")]
	public void MenuButtonsReachTheirService(string button, string line)
	{
		Load(0);
		Do("click " + button);
		Assert.True(Said(line));
	}

	[Fact]
	public void EscapeOnTheMenuShowsAnInterstitialAndTheExitDialog()
	{
		Load(0);
		// Escape on the menu must log both the interstitial and the exit dialog call.
		Do("key Escape");
		Assert.True(Said("AdMob: showInterstitial"));
		Assert.True(Said("Android: com.unity.exitdialog.MainActivity.ShowExitDialog()"));
	}

	/// <summary>
	/// A saved "rateus" of 2 makes the prompt swallow the Play click, so the scene stays at 0 until
	/// Sure stores -1 and logs the store link.
	/// </summary>
	[Fact]
	public void RatingPromptBlocksTheMenuUntilSure()
	{
		PlayerPrefs.SetInt("rateus", 2);
		Load(0);
		Do("click PlayButton");
		Assert.Equal(0, Application.loadedLevel);
		Do("press Sure");
		Assert.Equal(-1, Int("rateus"));
		Assert.True(Said("OpenURL: market://details?id=" + AdNetworkID_Android.PACKAGE_NAME));
		Do("click PlayButton");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void LaterHidesTheRatingPrompt()
	{
		PlayerPrefs.SetInt("rateus", 2);
		Load(0);
		// Later hides the prompt for this session only; the test does not check "rateus".
		Do("press Later");
		Assert.False(Shows("button: Later"));
		Do("click PlayButton");
		Assert.Equal(1, Application.loadedLevel);
	}

	/// <summary>
	/// With saved 1 the music button's normal background is "sound1" and the sound button's active
	/// one is "score_sound1"; with saved 0 the two names swap.
	/// </summary>
	[Theory]
	[InlineData(1, "sound1", "score_sound1")]
	[InlineData(0, "score_sound1", "sound1")]
	public void MusicAndSoundSkinsFollowTheSavedSettings(int saved, string music, string sound)
	{
		PlayerPrefs.SetInt("music", saved);
		PlayerPrefs.SetInt("sound", saved);
		Load(0);
		MainMenuSceneScript menu = Find("MainMenu").GetComponent<MainMenuSceneScript>();
		Assert.Equal(music, menu.skin_mainmenu_music.button.normal.background.name);
		Assert.Equal(sound, menu.skin_mainmenu_sound.button.active.background.name);
	}

	[Fact]
	public void LevelPanelShowsTheRecordAndLocksFollowProgress()
	{
		// With "levels" at 2, levels 1 and 2 are open, so Lock2 is gone while Lock3 remains. The
		// record shown is the level0 keys.
		PlayerPrefs.SetInt("levels", 2);
		PlayerPrefs.SetInt("time_level0", 42);
		PlayerPrefs.SetInt("cash_level0", 1500);
		PlayerPrefs.SetInt("level_star0", 2);
		Load(1);
		Assert.True(Shows("label: 42 Sec") && Shows("label: 1500"));
		// Two stars of nonzero size match "level_star0" = 2; the background must be drawn at the
		// full 800 by 480 size.
		Assert.Equal(2, GUI.Drawn.Count(i => i.ToString() == "texture: smallstar" && i.rect.width > 0 && i.rect.height > 0));
		Assert.Contains(GUI.Drawn, i => i.text == "bg_levelselection_background2" && i.rect.width == 800 && i.rect.height == 480);
		Assert.Null(Find("Lock2"));
		Assert.NotNull(Find("Lock3"));
		Do("click Back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void UnlockedLevelOpensCarSelectionAndLockedOneSaysSo()
	{
		Load(1);
		// A locked level only opens the OK message and keeps the scene at 1. An unlocked Level1
		// stores 4 in "level", the first gameplay scene, and then loads car selection.
		Do("click Level2");
		Assert.True(Shows("button: OK"));
		Assert.Equal(1, Application.loadedLevel);
		Do("press OK");
		Assert.False(Shows("button: OK"));
		Do("click Level1");
		Assert.Equal(4, Int("level"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ChosenCarIsSavedAndItsLevelLoads()
	{
		PlayerPrefs.SetInt("level", 6);
		Load(2);
		// Car 2 is priced at 2500 cash and 0 coins, and pressing it while locked keeps the scene
		// at 2.
		Assert.True(Shows("label: bus2: 2500 cash, 0 coins"));
		Do("press bus2");
		Assert.Equal(2, Application.loadedLevel);
		PlayerPrefs.SetInt("car2", 1);
		// The short wait lets the scene react to "car2" becoming 1 before bus2 is pressed again;
		// the saved "level" of 6 is then loaded.
		Do("wait 0.05", "press bus2");
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal("bus2", PlayerPrefs.GetString("selected_car"));
		// Choosing bus2 stores its steer 70, engine 10, score 20 and no four-wheel drive.
		Assert.Equal(new[] { 70, 10, 20, 0 }, new[] { Int("steer"), Int("engine"), Int("carscore"), Int("fourwheeldrive") });
	}

	[Fact]
	public void OnlyTheChosenCarIsActiveAndTheIntroStartsTheTimer()
	{
		PlayerPrefs.SetInt("car2", 1);
		StartLevel(4, "bus2");
		Assert.Null(Find("bus1"));
		Assert.NotNull(Find("bus2"));
		// During the intro Escape neither shows an ad nor pauses. After 5 seconds the label has
		// moved to x 2 and the timer has only just started, at 0 to 2 seconds.
		Do("key Escape");
		Assert.False(Said("AdMob: showInterstitial"));
		Do("wait 5");
		Assert.Equal(2f, Find("Label").transform.position.x, 3);
		Assert.InRange(Timer().GetElapsedTime(), 0, 2);
		Do("key Escape");
		Assert.True(Shows("button: Resume"));
	}

	[Fact]
	public void PauseStopsTheTimerAndTheCarUntilResumed()
	{
		StartLevel(4);
		// The axis is set after pausing, so any movement during the 3-second wait would show that
		// the pause failed.
		Do("wait 5", "press Pause", "axis Vertical 1");
		Transform car = Find("bus1").transform;
		int elapsed = Timer().GetElapsedTime();
		float z = car.position.z;
		Do("wait 3");
		Assert.Equal(elapsed, Timer().GetElapsedTime());
		Assert.Equal(z, car.position.z);
		Do("press Resume", "wait 1");
		Assert.True(car.position.z > z);
	}

	[Fact]
	public void RestartAndMainMenuAskFirst()
	{
		StartLevel(4);
		Do("wait 5", "key Escape", "press Restart", "press No");
		Assert.True(Shows("button: Resume"));
		Do("press Restart", "press Yes");
		// Yes on Restart reloads scene 4, so the load line is logged twice; No only returns to the
		// pause menu.
		Assert.Equal(2, Count("Scene 4 loaded"));
		Do("wait 5", "key Escape", "press Main Menu", "press No");
		Assert.True(Shows("button: Resume"));
		Do("press Main Menu", "press Yes");
		Assert.Equal(0, Application.loadedLevel);
	}

	/// <summary>
	/// For the first second the stretcher moves in x while the car stays at z 0, and the camera
	/// follows the stretcher's x.
	/// </summary>
	[Fact]
	public void PatientIsBroughtAboardBeforeTheCarDrives()
	{
		StartLevel(4);
		Transform stretcher = Find("Stretcher").transform, car = Find("bus1").transform, camera = Camera.main.transform;
		float x = stretcher.position.x;
		Do("axis Vertical 1", "wait 1");
		Assert.True(stretcher.position.x > x);
		Assert.Equal(0f, car.position.z);
		Assert.Equal(stretcher.position.x, camera.position.x, 3);
		Do("wait 4");
		// The door plays forward at speed 1 to close, then back at speed -5 from the end, before
		// the patient flag is set and the car may move.
		Assert.True(Said("Animation: play on Door, Take 001 at speed 1 from 0") && Said("Log: DOOR CLOSED"));
		Assert.True(Said("Animation: play on Door, Take 001 at speed -5 from 1"));
		Assert.True(openDoor.patientEntered);
		Assert.True(car.position.z > 0f);
		// Once driving, the camera trails the car by 12 units in z.
		Assert.Equal(car.position.z - 12f, camera.position.z, 3);
	}

	[Fact]
	public void AxesMoveAndTurnTheCarAtItsEngineAndSteer()
	{
		StartLevel(4);
		Do("wait 5");
		Transform car = Find("bus1").transform;
		float z = car.position.z;
		// One second at full vertical input moves bus1 8 units forward.
		Do("axis Vertical 1", "wait 1", "axis Vertical 0");
		Assert.Equal(8f, car.position.z - z, 2);
		Do("axis Horizontal 1", "wait 1");
		// One second of full horizontal input turns the car by 60 degrees, so forward.x is
		// sin(60°), about 0.866.
		Assert.Equal((float)Math.Sin(Math.PI / 3), car.forward.x, 2);
	}

	[Fact]
	public void ReachingTheHospitalCompletesTheLevel()
	{
		StartLevel(4);
		DriveToHospital();
		// A win with 3 stars plays the star sound three times, raises "levels" to 2, and copies
		// cash and time into the level0 keys. The time string is the seconds followed by " sec".
		Assert.True(Shows("label: Level Complete") && Shows("label: Stars 3"));
		Assert.Equal(3, Count("Sound: play star on GamePlay"));
		Assert.Equal(2, Int("levels"));
		Assert.Equal(3, Int("level_star0"));
		Assert.True(Int("cash") > 0);
		Assert.Equal(Int("cash_level0"), Int("cash"));
		Assert.Equal(Int("time_level0") + " sec", PlayerPrefs.GetString("time"));
		Assert.False(Shows("button: Pause"));
		Do("press Next");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void CrashIntoTrafficEndsTheLevel()
	{
		StartLevel(4);
		Do("wait 5");
		// The traffic car is placed 8 units ahead, so the car reaches it within 2 seconds of full
		// throttle. The crash stores 0 cash for the level.
		Find("TrafficCar").transform.position = new Vector3(0f, 0f, 8f);
		Do("axis Vertical 1", "wait 2");
		Assert.True(Shows("label: Crashed"));
		Assert.True(GamePlayScript.isCrashed);
		Assert.Equal(0, Int("cash_level0"));
	}

	[Fact]
	public void TimeUpEndsTheLevel()
	{
		StartLevel(4);
		// 66 seconds covers the 5-second intro plus the level time, and no Next button is offered.
		Do("wait 66");
		Assert.True(Shows("label: Time Up"));
		Assert.False(Shows("button: Next"));
	}

	[Fact]
	public void CoinCollectedInTimeFillsTheBoxOnAWin()
	{
		StartLevel(9);
		DriveToHospital();
		Assert.Null(Find("Coin"));
		// Scene 9 is level 5, so the coin's box is stored as "box_level5" = 3, and 300 coins are
		// added.
		Assert.Equal(3, Int("box_level5"));
		Assert.Equal(300, Int("coins"));
	}

	[Fact]
	public void CoinLeftUntilItsTimerEndsHides()
	{
		StartLevel(9);
		// The coin's timer pauses with the game, so after 25 unpaused seconds the coin is still
		// there but is gone 3 seconds later.
		Do("wait 5", "press Pause", "wait 10", "press Resume", "wait 20");
		Assert.NotNull(Find("Coin"));
		Do("wait 3");
		Assert.Null(Find("Coin"));
	}

	[Fact]
	public void NextOffersAnAffordableCarToUnlockAndUse()
	{
		// With 3000 cash after the win, car 2 at 2500 is affordable. Next opens the unlock screen
		// in scene 4 instead of loading level 5, and unlocking takes 2500 cash and no coins.
		PlayerPrefs.SetInt("cash", 3000);
		PlayerPrefs.SetInt("coins", 300);
		StartLevel(4);
		DriveToHospital();
		int cash = Int("cash");
		Do("press Next");
		Assert.Equal(4, Application.loadedLevel);
		Do("press Button_UnlockIt", "press Yes");
		Assert.Equal(1, Int("car2"));
		Assert.Equal(new[] { cash - 2500, 300 }, new[] { Int("cash"), Int("coins") });
		Do("press Button_UseIt");
		Assert.Equal("bus2", PlayerPrefs.GetString("selected_car"));
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void DismissGoesOnWithoutUnlocking()
	{
		PlayerPrefs.SetInt("cash", 3000);
		StartLevel(4);
		DriveToHospital();
		// Dismiss loads the next level and leaves "car2" at its locked value of -99.
		Do("press Next", "press Button_Dismiss");
		Assert.Equal(5, Application.loadedLevel);
		Assert.Equal(-99, Int("car2"));
	}

	[Fact]
	public void TrafficFollowsItsWaypointsAndStopsForAnObstacle()
	{
		StartLevel(4);
		Transform traffic = Find("TrafficCar").transform, second = Find("Target2").transform;
		// Runs up to 400 single frames and passes once the traffic car comes within 1 unit of its
		// second waypoint.
		Assert.Contains(Enumerable.Range(0, 400).Select(i => { Engine.Frame(); return Vector3.Distance(traffic.position, second.position); }), distance => distance < 1f);
		GameObject obstacle = new GameObject("Obstacle") { tag = "Collider" };
		obstacle.AddComponent<BoxCollider>();
		// A "Collider"-tagged box 2.5 units ahead must stop the traffic car at its next frame
		// position.
		obstacle.transform.position = traffic.position + traffic.forward * 2.5f;
		Engine.Frame();
		Vector3 stopped = traffic.position;
		Do("wait 1");
		Assert.Equal(stopped, traffic.position);
	}

	[Fact]
	public void SirenPlaysWhileTheCameraPassesThePoliceCar()
	{
		StartLevel(4);
		DriveToHospital();
		// The siren must start after the first logged line and stop later in the same run.
		int play = Engine.Lines.IndexOf("Sound: play policeSiran on PoliceCar");
		Assert.True(play > 0);
		Assert.True(Engine.Lines.IndexOf("Sound: stop policeSiran on PoliceCar") > play);
	}

	[Fact]
	public void SpotlightRisesAndFalls()
	{
		StartLevel(4);
		Light light = Find("Spotlight").GetComponent<Light>();
		// Over 60 frames the light's intensity peaks between 2.2 and 2.35 and falls to 0.1 or
		// below.
		float[] seen = Enumerable.Range(0, 60).Select(i => { Engine.Frame(); return light.intensity; }).ToArray();
		Assert.InRange(seen.Max(), 2.2f, 2.35f);
		Assert.InRange(seen.Min(), 0f, 0.1f);
	}

	[Fact]
	public void VolumeButtonTogglesTheSound()
	{
		StartLevel(4);
		AudioSource sound = Find("GameObject").GetComponent<AudioSource>();
		// Starting from 0.5, the first click sets volume 1 with the "sound1" sprite, and the next
		// click sets 0.
		sound.volume = 0.5f;
		Do("click Volume");
		Assert.Equal(1f, sound.volume);
		Assert.Equal("sound1", Find("Volume").GetComponent<SpriteRenderer>().sprite.name);
		Do("click Volume");
		Assert.Equal(0f, sound.volume);
	}

	[Fact]
	public void MultiResolutionScriptsRescaleForTheAspect()
	{
		UnityEngine.Screen.width = 1280;
		UnityEngine.Screen.height = 720;
		StartLevel(4);
		// At 1280 by 720 each object's base scale or x is multiplied by 0.6 times the aspect. For
		// the sign, 4 × 0.6 × 1.778 gives about 4.267.
		Assert.Equal(4f * 0.6f * 1280f / 720f, Find("RoadSign").transform.localScale.x, 3);
		Assert.Equal(5f * 0.6f * 1280f / 720f, Find("RoadSign").transform.localPosition.x, 3);
		Assert.Equal(20f * 0.6f * 1280f / 720f, Find("Background").transform.localScale.x, 3);
	}
}
