// Stand-in for the game engine (UnityEngine): input, screen, time, application and saved prefs.
// The host sets the input, the screen size and the platform; the frame loop sets the time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static bool button, wasButton;
		internal static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return touches.Length; } }

		public static bool GetMouseButtonDown(int b) { return b == 0 && button && !wasButton; }
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && !button && wasButton; }
		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

		/// <summary>The level that a script last asked to load; null until one does.</summary>
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name)
		{
			Console.WriteLine("Loading level: " + name);
			loadedLevelName = name;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	/// <summary>Prefs kept in PlayerPrefs.txt in the working directory: Save writes it, the next run reads it.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> prefs = File.Exists(file)
			? File.ReadAllLines(file).Select(line => line.Split('\t')).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key)
		{
			int value;
			return prefs.TryGetValue(key, out string text) && int.TryParse(text, out value) ? value : 0;
		}

		public static void SetInt(string key, int value) { prefs[key] = value.ToString(); }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void Save() { File.WriteAllLines(file, prefs.Select(pair => pair.Key + "\t" + pair.Value)); }
	}
}
