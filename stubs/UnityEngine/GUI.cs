// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI. Nothing is drawn; what the
// last OnGUI pass drew is kept for the host to show, and a click of the frame presses the first
// enabled button whose rect holds it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public struct Item
		{
			public string kind, text;
			public Rect rect;
			public override string ToString() { return kind + ": " + text; }
		}

		/// <summary>What the last OnGUI pass drew: labels, buttons and textures.</summary>
		public static readonly List<Item> Drawn = new List<Item>();
		static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		static GUISkin currentSkin = defaultSkin;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2? click;

		public static GUISkin skin { get { return currentSkin; } set { currentSkin = value ?? defaultSkin; } }
		public static int depth { get; set; }
		public static bool enabled { get; set; } = true;

		internal static void BeginFrame()
		{
			Drawn.Clear();
			click = null;
			if (Input.GetMouseButtonDown(0)) click = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}

		internal static void BeginScript()
		{
			skin = null;
			enabled = true;
			groups.Clear();
		}

		static Rect Place(string kind, string text, Rect position)
		{
			foreach (Vector2 offset in groups)
			{
				position.x += offset.x;
				position.y += offset.y;
			}
			Drawn.Add(new Item { kind = kind, text = text, rect = position });
			return position;
		}

		public static void BeginGroup(Rect position) { groups.Push(new Vector2(position.x, position.y)); }
		public static void EndGroup() { groups.Pop(); }
		public static void DrawTexture(Rect position, Texture image) { Place("texture", image == null ? "(none)" : image.name, position); }
		public static void Label(Rect position, string text) { Place("label", text, position); }

		/// <summary>True in the frame whose click falls inside it while enabled; the click is then used up.</summary>
		public static bool Button(Rect position, string text)
		{
			Rect placed = Place("button", text == "" ? skin.name : text, position);
			if (!enabled || !click.HasValue || !placed.Contains(click.Value)) return false;
			click = null;
			return true;
		}
	}
}
