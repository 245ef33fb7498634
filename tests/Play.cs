using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scenes as the start builds them, through the start's own commands and the engine
/// stand-in's frames. The engine is static, so each test starts from cleared preferences, and
/// ends with no error line from a script.
/// </summary>
public abstract class Play : IDisposable
{
	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Engine.Lines.Clear();
		Engine.Axes.Clear();
		UnityEngine.Screen.width = 800;
		UnityEngine.Screen.height = 480;
		Scenes.Register();
	}

	public void Dispose()
	{
		Assert.DoesNotContain(Engine.Lines, line => line.StartsWith("Error:"));
	}

	protected static void Load(int scene)
	{
		Engine.LoadLevel(scene);
		Engine.Frame();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}

	/// <summary>Chooses the car in car selection as a player would, then runs the level's first frame.</summary>
	protected static void StartLevel(int scene, string car = "bus1")
	{
		PlayerPrefs.SetInt("level", scene);
		Load(2);
		Do("press " + car);
		Engine.Frame();
	}

	/// <summary>Waits for the patient to board and drives the chosen car into the hospital.</summary>
	protected static void DriveToHospital()
	{
		Do("wait 5", "axis Vertical 1", "wait 7", "axis Vertical 0");
	}

	protected static GameTimer Timer() { return Find("GameTimer(Clone)").GetComponent<GameTimer>(); }

	/// <summary>Ends the level as won when the game timer shows the given seconds, its time-up held off.</summary>
	protected static void WinAt(int seconds)
	{
		Do("wait 5");
		Timer().SetTimeDuration(1000f);
		while (Timer().GetElapsedTime() < seconds) Engine.Frame();
		Find("GamePlay").SendMessage("SetGameOverWithCrash", 1);
		Engine.Frame();
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static bool Said(string line) { return Engine.Lines.Contains(line); }
	protected static int Count(string line) { return Engine.Lines.Count(l => l == line); }
	protected static bool Shows(string item) { return GUI.Drawn.Any(i => i.ToString() == item); }
	protected static int Int(string key) { return PlayerPrefs.GetInt(key, -99); }
}
