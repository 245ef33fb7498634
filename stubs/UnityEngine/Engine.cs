// Stand-in for the Unity engine (UnityEngine): the frame loop, scene loading, messages, time,
// input, screen, saved preferences and what a device would show or do, written as console lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in (not Unity API): it registers scene builders, sets the
	/// input of a frame, runs frames and reads the lines of what the device showed or did.
	/// </summary>
	public static class Engine
	{
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		public static readonly List<string> Lines = new List<string>();
		public static Action<string> Output;
		public static float DeltaTime = 0.05f;
		public static int FrameCount;

		// The input of the next frame; the one-frame parts are cleared after it.
		public static Vector3 MousePosition;
		public static bool MouseDown, MouseUp;
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>(), KeysUp = new HashSet<KeyCode>();
		public static readonly List<Touch> Touches = new List<Touch>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int? pendingLevel;
		internal static float time, timeSinceLevelLoad;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Write(string line)
		{
			Lines.Add(line);
			if (Output != null) Output(line);
		}

		internal static IEnumerable<GameObject> Live() { return objects.ToList().Where(o => o.activeInHierarchy); }

		/// <summary>Drops the scene's objects and builds scene n with the host's builder.</summary>
		public static void LoadLevel(int level)
		{
			pendingLevel = null;
			objects.Clear();
			Physics.overlaps.Clear();
			Application.loadedLevel = level;
			timeSinceLevelLoad = 0f;
			Write("Scene " + level + " loaded");
			Action build;
			if (Scenes.TryGetValue(level, out build)) build();
		}

		/// <summary>
		/// One frame: Start once, Update, LateUpdate, the physics events, then OnGUI, for the
		/// enabled components of active objects; a requested scene loads at its end.
		/// </summary>
		public static void Frame()
		{
			FrameCount++;
			time += DeltaTime;
			timeSinceLevelLoad += DeltaTime;
			foreach (string message in new[] { "Start", "Update", "LateUpdate" }) Broadcast(message);
			Physics.Step();
			GUI.BeginFrame();
			Broadcast("OnGUI");
			objects.RemoveAll(o => o.destroyed);
			MouseDown = MouseUp = false;
			KeysDown.Clear();
			KeysUp.Clear();
			Touches.Clear();
			if (pendingLevel.HasValue) LoadLevel(pendingLevel.Value);
		}

		static void Broadcast(string message)
		{
			List<MonoBehaviour> scripts = objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour script in scripts)
			{
				if (script.destroyed || !script.enabled || !script.gameObject.activeInHierarchy) continue;
				if (message == "Start")
				{
					if (script.started) continue;
					script.started = true;
				}
				else if (!script.started) continue;
				if (message == "OnGUI") GUI.BeginScript();
				Call(script, message, null);
			}
		}

		/// <summary>Calls the named method, public or private, with no or one argument; false when there is none.</summary>
		internal static bool Call(Component target, string name, object value)
		{
			Type type = target.GetType();
			string key = type.FullName + ":" + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (Type t = type; method == null && t != null; t = t.BaseType)
					method = t.GetMethods(flags | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
				methods[key] = method;
			}
			if (method == null) return false;
			try
			{
				method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(type.Name + "." + name + ": " + e.InnerException);
			}
			return true;
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
				.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.DeltaTime; } }
		public static float time { get { return Engine.time; } }
		public static float timeSinceLevelLoad { get { return Engine.timeSinceLevelLoad; } }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void OpenURL(string url) { Engine.Write("OpenURL: " + url); }
	}

	public enum ScreenOrientation { LandscapeLeft }

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
		public static ScreenOrientation orientation { get; set; }
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.MouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.MouseUp; }
		public static int touchCount { get { return Engine.Touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.Touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Engine.KeysUp.Contains(key); }
		public static float GetAxis(string axisName) { float value; return Engine.Axes.TryGetValue(axisName, out value) ? value : 0f; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write("Log: " + message); }
		public static void LogError(object message) { Engine.Write("Error: " + message); }
		/// <summary>Draws in the editor's scene view only, so nothing is shown.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Write("Vibrate"); }
	}

	/// <summary>Held in memory for the run.</summary>
	public static class PlayerPrefs
	{
		public static readonly SortedDictionary<string, object> All = new SortedDictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { object value; return All.TryGetValue(key, out value) && value is T ? (T)value : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { All[key] = value; }
		public static void SetFloat(string key, float value) { All[key] = value; }
		public static void SetString(string key, string value) { All[key] = value; }
		public static void Save() { }
		public static void DeleteAll() { All.Clear(); }
	}

	/// <summary>A call into the Android side: written as a line.</summary>
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string methodName, params object[] args)
		{
			Engine.Write("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T CallStatic<T>(string methodName, params object[] args) where T : AndroidJavaObject
		{
			Call(methodName, args);
			return (T)new AndroidJavaObject(className);
		}
	}
}
