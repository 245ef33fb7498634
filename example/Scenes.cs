// The start's scene builders: the objects, names, tags, components and inspector fields that the
// Unity scenes hold and the scripts look up, made in code.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder runs inside Engine.LoadLevel after the previous scene's objects are dropped, so it
/// only creates the new scene's objects, components and inspector values.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Scenes[0] = MainMenu;
		Engine.Scenes[1] = LevelSelection;
		// Car selection needs nothing but an object carrying its script, which draws its own GUI.
		Engine.Scenes[2] = () => Make("CarSelection").AddComponent<CarSelectionSceneScript>();
		// Scenes 4 to 23 share one builder, which tells them apart through
		// Application.loadedLevel; LoadLevel sets it before calling the builder.
		for (int scene = 4; scene <= 23; scene++) Engine.Scenes[scene] = Level;
	}

	/// <summary>
	/// The parent is set first, so position and scale are relative to it. Scale is nullable because
	/// Vector3.one can't be a parameter default, and leaving it out gives one rather than zero.
	/// </summary>
	static GameObject Make(string name, Vector3 position = default, Vector3? scale = null, string tag = "Untagged", Transform parent = null)
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		o.transform.parent = parent;
		o.transform.localPosition = position;
		o.transform.localScale = scale ?? Vector3.one;
		return o;
	}

	static T Load<T>(string path) where T : Object { return (T)Resources.Load(path, typeof(T)); }

	static GameObject MakeCamera(Vector3 position)
	{
		// The MainCamera tag is what Camera.main looks for, and both Button's raycasts and Host's
		// clicks go through Camera.main.
		GameObject camera = Make("Main Camera", position, null, "MainCamera");
		camera.AddComponent<Camera>();
		return camera;
	}

	static GameObject MakeCollider(string name, Vector3 position, Vector3 scale, bool trigger, string tag = "Untagged", Transform parent = null)
	{
		GameObject o = Make(name, position, scale, tag, parent);
		o.AddComponent<BoxCollider>().isTrigger = trigger;
		return o;
	}

	static void MainMenu()
	{
		MakeCamera(new Vector3(0f, 0f, -10f));
		GameObject menu = Make("MainMenu");
		menu.AddComponent<AudioSource>();
		MainMenuSceneScript script = menu.AddComponent<MainMenuSceneScript>();
		// Every public GUISkin field of the script gets a skin named after that field, so a button
		// drawn with it can be pressed by that name.
		foreach (FieldInfo skin in typeof(MainMenuSceneScript).GetFields().Where(f => f.FieldType == typeof(GUISkin)))
			skin.SetValue(script, new GUISkin { name = skin.Name });
		script.sound_touch = Load<AudioClip>("Sounds/click");
		string[] buttons = { "PlayButton", "FeedbackButton", "MoreButton", "TopappsButton" };
		for (int i = 0; i < buttons.Length; i++)
			MakeCollider(buttons[i], new Vector3(-6f + 4f * i, -2f, 0f), new Vector3(3f, 1.5f, 1f), false).AddComponent<Button>();
	}

	static void LevelSelection()
	{
		MakeCamera(new Vector3(0f, 0f, -10f));
		GameObject selection = Make("LevelSelection");
		selection.AddComponent<AudioSource>();
		LevelSelectionSceneScript script = selection.AddComponent<LevelSelectionSceneScript>();
		script.levelsobject = Make("Levels");
		script.locks = Make("Locks");
		script.level_array = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			// Five columns by four rows: i = 7 gives column 2, row 1, so x = 0 and y = 1.5.
			Vector3 position = new Vector3(-6f + 3f * (i % 5), 3.5f - 2f * (i / 5), 0f);
			script.level_array[i] = MakeCollider("Level" + (i + 1), position, new Vector3(1.5f, 1.2f, 1f), false, "Untagged", script.levelsobject.transform);
			script.level_array[i].AddComponent<SpriteRenderer>();
			Make("Lock" + (i + 1), position, null, "Untagged", script.locks.transform).SetActive(false);
		}
		script.levelbackground = Make("LevelBackground");
		script.levelbackground.AddComponent<SpriteRenderer>();
		script.back = MakeCollider("Back", new Vector3(-7f, -4.3f, 0f), new Vector3(1.5f, 0.8f, 1f), false);
		script.LevelloadImage = Make("LevelloadImage");
		script.LevelloadImage.SetActive(false);
		script.levelloading = Make("levelloading");
		script.levelloading.SetActive(false);
		script.skin_button_play = new GUISkin { name = "skin_button_play" };
		script.sound_touch = Load<AudioClip>("Sounds/click");
	}

	/// <summary>
	/// Levels 1 to 20 (scenes 4 to 23): the cars at the start on a road along z, the patient's
	/// stretcher rolling up to the ambulance's door, the hospital ahead, from level 6 on a coin
	/// between, a police car's siren zone that the following camera passes, and traffic off the road.
	/// </summary>
	static void Level()
	{
		// SmoothFollow moves nothing until SetTarget gives it a target, so until then the camera
		// stays at this position.
		GameObject camera = MakeCamera(new Vector3(0f, 10f, -12f));
		camera.AddComponent<SmoothFollow>();
		// The siren trigger is a child of the camera and moves with it.
		MakeCollider("siranColider", Vector3.zero, Vector3.one, true, "Untagged", camera.transform);
		Make("Inner Camera", new Vector3(0f, 1f, 0f), null, "innerCam").AddComponent<Camera>();
		// Cars bus1 to bus5 carry the Cars tag that CoinScript and Detection check; they stay
		// still until CarPart gets isGameStarted(true) and is not paused.
		for (int car = 1; car <= 5; car++)
		{
			GameObject bus = MakeCollider("bus" + car, Vector3.zero, new Vector3(2f, 2f, 4f), false, "Cars");
			bus.AddComponent<CarController>();
			bus.AddComponent<Rotation>();
			bus.AddComponent<AudioSource>().clip = Load<AudioClip>("Sounds/car1");
		}
		GameObject stretcher = MakeCollider("Stretcher", new Vector3(-8f, 0f, -4f), Vector3.one, false);
		stretcher.AddComponent<playAnimation>();
		stretcher.AddComponent<Animation>();
		GameObject hospital = MakeCollider("Hospital", new Vector3(0f, 0f, 50f), new Vector3(10f, 4f, 4f), true);
		hospital.AddComponent<Detection>();
		GameObject door = MakeCollider("Door", new Vector3(0f, 0f, -4f), new Vector3(2f, 2f, 1f), true);
		// The indexer creates the state on first use, so this sets the door clip's length to one
		// second.
		door.AddComponent<Animation>()["Take 001"].length = 1f;
		openDoor doorScript = door.AddComponent<openDoor>();
		doorScript.stretcher = doorScript.strecherFull = stretcher.transform;
		doorScript.destinypatient = hospital.transform;

		// The GamePlay tag lets CarController and Detection find this object to send it
		// SetGameOverWithCrash.
		GamePlayScript gamePlay = Make("GamePlay", Vector3.zero, null, "GamePlay").AddComponent<GamePlayScript>();
		gamePlay.loading = Make("Loading");
		gamePlay.loading.SetActive(false);
		gamePlay.reverseAnimation = Make("ReverseAnimation", new Vector3(0f, 0f, 55f));
		gamePlay.MainCamera = camera.camera;
		Make("Label", new Vector3(-1f, 0.9f, 0f)).AddComponent<GUITexture>();
		// Level n is scene n + 3, so from scene 9 (level 6) on, a coin sits halfway to the
		// hospital at z 50.
		if (Application.loadedLevel >= 9) MakeCollider("Coin", new Vector3(0f, 0f, 25f), new Vector3(2f, 2f, 2f), true, "Coin").AddComponent<CoinScript>();

		waypoints traffic = MakeCollider("TrafficCar", new Vector3(30f, 0f, 0f), new Vector3(2f, 2f, 4f), false).AddComponent<waypoints>();
		// The traffic car's four targets form a 10 by 20 rectangle off the road, and the last one
		// is its own starting point.
		Vector3[] targets = { new Vector3(30f, 0f, 20f), new Vector3(40f, 0f, 20f), new Vector3(40f, 0f, 0f), new Vector3(30f, 0f, 0f) };
		traffic.target = targets.Select((p, i) => Make("Target" + (i + 1), p).transform).ToArray();
		MakeCollider("PoliceCar", new Vector3(0f, 4f, 20f), new Vector3(2f, 2f, 2f), true).AddComponent<playSiran>();
		GameObject light = Make("Spotlight", new Vector3(0f, 8f, 50f));
		light.AddComponent<Light>();
		light.AddComponent<spotlight>();

		// As a child of the camera, the volume button keeps its place in view.
		GameObject button = MakeCollider("Volume", new Vector3(2.5f, 1.5f, 5f), Vector3.one, false, "Untagged", camera.transform);
		button.AddComponent<SpriteRenderer>();
		volume volumeScript = button.AddComponent<volume>();
		volumeScript.hcamer = camera.camera;
		volumeScript.press = Load<Sprite>(" MainMenu/sound1");
		volumeScript.unpress = Load<Sprite>("Score Board/score_sound1");
		Make("GameObject").AddComponent<AudioSource>();
		Make("RoadSign", new Vector3(5f, 0f, 30f), new Vector3(4f, 1f, 1f)).AddComponent<MultiResGameObject>();
		GameObject background = Make("Background", new Vector3(5f, 0f, 80f), new Vector3(20f, 10f, 1f));
		background.AddComponent<SpriteRenderer>();
		background.AddComponent<MultiresolutionObject>();
	}
}
