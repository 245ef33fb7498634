// Stand-in for the Unity engine (UnityEngine): cameras, sound, animation, lights and renderers.
// Nothing is rendered or heard: a sound played or an animation started is written as a line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>An orthographic camera: orthographicSize world units from the centre to the top of the screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get { return Engine.Live().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Quaternion r = transform.rotation;
			Vector3 origin = transform.position + r * Vector3.right * ((position.x - Screen.width / 2f) * UnitsPerPixel) + r * Vector3.up * ((position.y - Screen.height / 2f) * UnitsPerPixel);
			return new Ray(origin, transform.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Quaternion r = transform.rotation;
			Vector3 d = position - transform.position;
			return new Vector3(Vector3.Dot(d, r * Vector3.right) / UnitsPerPixel + Screen.width / 2f, Vector3.Dot(d, r * Vector3.up) / UnitsPerPixel + Screen.height / 2f, Vector3.Dot(d, transform.forward));
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }

		void Write(string what, AudioClip sound) { Engine.Write("Sound: " + what + " " + (sound == null ? "(none)" : sound.name) + " on " + gameObject.name); }
		public void PlayOneShot(AudioClip sound) { Write("play", sound); }
		public void Play() { isPlaying = true; Write("play", clip); }
		public void Stop()
		{
			if (isPlaying) Write("stop", clip);
			isPlaying = false;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AnimationState
	{
		public float speed = 1f, normalizedSpeed = 1f, time, length;
	}

	/// <summary>A play that goes on from the frame before is the same play, so only a new one is written.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		int lastPlayFrame = -2;

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState();
				return states[name];
			}
		}

		public void Play()
		{
			if (lastPlayFrame < Engine.FrameCount - 1) Engine.Write("Animation: play on " + gameObject.name + string.Concat(states.Select(s => ", " + s.Key + " at speed " + s.Value.speed + " from " + s.Value.time)));
			lastPlayFrame = Engine.FrameCount;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}
}
