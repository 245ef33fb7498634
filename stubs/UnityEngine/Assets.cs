// Stand-in for the Unity engine (UnityEngine): assets loaded from the Resources folder beside the
// program (textures, sprites and skins from PNG files, sounds from WAV files).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle(), button = new GUIStyle();
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>The file whose path without its extension is path; null when there is none.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset)) return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) return null;
			string name = Path.GetFileName(path);
			if (systemTypeInstance == typeof(AudioClip)) asset = new AudioClip { name = name };
			else
			{
				byte[] png = File.ReadAllBytes(files[0]);
				Texture2D texture = new Texture2D { name = name, width = BigEndian(png, 16), height = BigEndian(png, 20) };
				if (systemTypeInstance == typeof(Sprite)) asset = new Sprite { name = name };
				else if (systemTypeInstance == typeof(GUISkin))
				{
					// Unlike Unity, where a skin is its own asset, this stub builds a GUISkin from
					// an image file and sets it as the normal and active background of the label
					// and button styles.
					GUISkin skin = new GUISkin { name = name };
					foreach (GUIStyle style in new[] { skin.label, skin.button })
						style.normal.background = style.active.background = texture;
					asset = skin;
				}
				else asset = texture;
			}
			loaded[key] = asset;
			return asset;
		}

		static int BigEndian(byte[] bytes, int offset) { return bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3]; }
	}
}
