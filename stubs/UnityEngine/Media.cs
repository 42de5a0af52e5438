// Stand-in for the game engine (UnityEngine): sound, animation, sprites, text, textures and the
// debug calls. Nothing is drawn or heard: what plays is printed, and GUI keeps what was drawn.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;

		/// <summary>Nothing plays here, so the source is never busy.</summary>
		public bool isPlaying { get { return false; } }

		public void PlayOneShot(AudioClip sound, float volumeScale = 1) { Console.WriteLine("Sound: " + name + " plays " + sound.name); }
	}

	/// <summary>Calls functionName on the scripts of the animated object when the clip passes time.</summary>
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		AnimationClip playing;
		float playTime;

		public void Play()
		{
			if (clip == null) return;
			playing = clip;
			playTime = 0;
			Console.WriteLine("Animation: " + name + " plays " + clip.name);
		}

		public void Stop() { playing = null; }

		internal void Advance(float seconds)
		{
			AnimationClip current = playing;
			if (current == null) return;
			float from = playTime;
			playTime = Math.Min(playTime + seconds, current.length);
			if (playTime >= current.length) playing = null;
			foreach (AnimationEvent e in current.events) {
				if (e.time > from && e.time <= playTime) Host.Send(gameObject, e.functionName);
			}
		}
	}

	public class Sprite : Object
	{
		public Rect rect;
		public Rect textureRect;
	}

	public class Renderer : Component { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text;
		public Color color = Color.white;
	}

	public class Texture2D : Object
	{
		public int width;
		public int height;
	}

	public static class Resources
	{
		/// <summary>Reads Resources/path.png beside the program, its size from the PNG header; null when missing. Refused in a component's constructor.</summary>
		public static Object Load(string path, Type type)
		{
			if (Host.constructing) throw new InvalidOperationException("Resources.Load is not allowed in a component's constructor; call it from Awake or Start");
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			byte[] png = File.ReadAllBytes(file);
			return new Texture2D { name = path, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
		}
	}

	public static class GUI
	{
		public static int depth;

		/// <summary>The rectangle each texture was drawn at this frame.</summary>
		public static readonly Dictionary<Texture2D, Rect> drawn = new Dictionary<Texture2D, Rect>();

		public static void DrawTexture(Rect position, Texture2D image) { drawn[image] = position; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		/// <summary>Editor drawing: nothing here.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Editor drawing: nothing here.</summary>
	public static class Gizmos
	{
		public static Color color;

		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
}
