// Stand-in for Unity 4's player services: Application (levels through the start's build list),
// PlayerPrefs (a file the start names, or memory), Resources (the Resources folders), Debug (the
// player log), Time (60 frames a second, scaled), Screen (1280 by 720) and the device's network
// reachability (iPhoneSettings).
using System;
using System.Collections.Generic;
using System.IO;
using StandIn;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		/// <summary>
		/// Stored but never read here, since each frame advances time by 1/60 s; Unity uses
		/// targetFrameRate to pace its frames.
		/// </summary>
		public static int targetFrameRate { get; set; }

		/// <summary>Takes effect after the frame; a name not in the build list is logged and nothing loads.</summary>
		public static void LoadLevel(string name)
		{
			int index = Host.Scenes.FindIndex(scene => scene.Key == name);
			if (index < 0)
				Debug.Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else
				World.pendingLevel = index;
		}

		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Host.Scenes.Count)
				Debug.Log("Level '' (" + index + ") couldn't be loaded because it has not been added to the build settings.");
			else
				World.pendingLevel = index;
		}

		public static void Quit()
		{
			// This only sets the flag that the start's command loop checks, whereas Unity's Quit
			// closes the running player.
			Host.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			// This only writes the address to the log; Unity's OpenURL opens it in the device's
			// browser.
			Debug.Log("OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string file;

		internal static void Open(string path)
		{
			values.Clear();
			file = path;
			if (file == null || !File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				values[parts[0]] = parts[1] == "int" ? (object)int.Parse(parts[2]) : parts[2];
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			if (file == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add(pair.Key + "\t" + (pair.Value is int ? "int" : "string") + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}

		internal static IEnumerable<KeyValuePair<string, object>> All
		{
			get { return values; }
		}
	}

	public static class Resources
	{
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>A .png gives a Texture2D, a .wav an AudioClip, a .ttf a Font; null when there is none.</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset))
				return asset;
			string file = Path.Combine(Host.ResourcesFolder, path);
			if (File.Exists(file + ".png"))
				asset = new Texture2D();
			else if (File.Exists(file + ".wav"))
				asset = new AudioClip();
			else if (File.Exists(file + ".ttf"))
				asset = new Font();
			else
				return null;
			asset.name = path;
			loaded[path] = asset;
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.Log.Add(line);
			if (Host.LogFile != null)
				File.AppendAllText(Host.LogFile, line + Environment.NewLine);
		}
	}

	public static class Time
	{
		private static float levelLoadTime;

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; }
		public static int frameCount { get; private set; }

		public static float timeSinceLevelLoad
		{
			get { return time - levelLoadTime; }
		}

		internal static void Reset()
		{
			time = deltaTime = levelLoadTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}

		internal static void Advance()
		{
			frameCount++;
			deltaTime = timeScale / 60f;
			time += deltaTime;
		}

		internal static void LevelLoaded()
		{
			levelLoadTime = time;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}
	}

	public enum iPhoneNetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class iPhoneSettings
	{
		public static iPhoneNetworkReachability internetReachability { get; internal set; }
	}
}
