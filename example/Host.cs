// The start: a console host that does the part of the program that loads the game (Unity's part,
// not the game's). It registers the scene builders with the engine stand-in, loads scene 0 and
// then runs one typed command a line, printing the engine's lines as they come.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Main()
	{
		Engine.Output = Console.WriteLine;
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Loads the main menu and runs its first frame.</summary>
	public static void Start()
	{
		Scenes.Register();
		Engine.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>Runs one command; an unknown command, object or button says so and changes nothing.</summary>
	public static void Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string command = words[0], rest = words.Length > 1 ? words[1] : "";
		string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float number;
		KeyCode key;
		if (command == "click") ClickObject(rest);
		else if (command == "press") PressButton(rest);
		else if (command == "key" && Enum.TryParse(rest, out key))
		{
			Engine.KeysDown.Add(key);
			Engine.Frame();
			Engine.KeysUp.Add(key);
			Engine.Frame();
		}
		else if (command == "axis" && args.Length == 2 && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) Engine.Axes[args[0]] = number;
		else if (command == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
		{
			for (int frames = (int)Math.Round(number / Engine.DeltaTime); frames > 0; frames--) Engine.Frame();
		}
		else if (command == "screen") foreach (GUI.Item item in GUI.Drawn) Console.WriteLine("  " + item);
		else if (command == "prefs") foreach (var pref in PlayerPrefs.All) Console.WriteLine("  " + pref.Key + " = " + pref.Value);
		else if (command == "pref" && args.Length == 2)
		{
			int whole;
			if (int.TryParse(args[1], out whole)) PlayerPrefs.SetInt(args[0], whole);
			else PlayerPrefs.SetString(args[0], args[1]);
		}
		else Console.WriteLine("Unknown command: " + line);
	}

	/// <summary>A click on the object at its place on the screen through the main camera: down in one frame, up in the next.</summary>
	static void ClickObject(string name)
	{
		GameObject target = GameObject.Find(name);
		Camera camera = Camera.main;
		if (target == null || camera == null)
		{
			Console.WriteLine("No object " + name + " in view");
			return;
		}
		Click(camera.WorldToScreenPoint(target.transform.position));
	}

	/// <summary>A click on the GUI button drawn in the last frame whose text, or skin name, is text.</summary>
	static void PressButton(string text)
	{
		GUI.Item[] buttons = GUI.Drawn.Where(i => i.kind == "button" && i.text == text).ToArray();
		if (buttons.Length == 0)
		{
			Console.WriteLine("No button " + text + " on the screen");
			return;
		}
		Rect rect = buttons[0].rect;
		Click(new Vector3(rect.x + rect.width / 2f, Screen.height - (rect.y + rect.height / 2f), 0f));
	}

	static void Click(Vector3 position)
	{
		Engine.MousePosition = position;
		Engine.MouseDown = true;
		Engine.Frame();
		Engine.MouseUp = true;
		Engine.Frame();
	}
}
