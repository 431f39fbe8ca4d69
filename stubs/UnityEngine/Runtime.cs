// Stand-in for Unity's Time, Application, Screen, Input, PlayerPrefs and Debug: time follows the
// simulated frames, PlayerPrefs live in a file under Application.persistentDataPath, and what the
// player would show or open is written to standard output.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static float levelStart;

		public static float deltaTime { get; private set; }
		public static float time { get; private set; }

		public static float timeSinceLevelLoad
		{
			get { return time - levelStart; }
		}

		/// <summary>
		/// Gives the simulated time, not wall-clock time since start-up as in Unity.
		/// </summary>
		public static float realtimeSinceStartup
		{
			get { return time; }
		}

		internal static void NextFrame()
		{
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			deltaTime = 1f / fps;
			time += deltaTime;
		}

		internal static void LevelLoaded()
		{
			levelStart = time;
		}

		internal static void Reset()
		{
			time = 0f;
			levelStart = 0f;
		}
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; } = 60;
		public static string loadedLevelName { get; internal set; }
		public static string persistentDataPath { get; internal set; } = Directory.GetCurrentDirectory();

		public static void LoadLevel(string name)
		{
			Host.LoadLevel(name);
		}

		public static void OpenURL(string url)
		{
			System.Console.WriteLine("open url: " + url);
		}

		internal static void Reset()
		{
			targetFrameRate = 60;
			loadedLevelName = null;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
	}

	public enum KeyCode
	{
		U = 117,
		Y = 121
	}

	public static class Input
	{
		internal static bool mouseDown;

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouseDown;
		}

		/// <summary>
		/// Always false here, so no key is ever reported released, unlike Unity.
		/// </summary>
		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}
	}

	public static class PlayerPrefs
	{
		static SortedDictionary<string, int> values;

		internal static IDictionary<string, int> Values
		{
			get { Load(); return values; }
		}

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
		}

		internal static void Reload()
		{
			values = null;
		}

		static void Load()
		{
			if (values != null)
			{
				return;
			}
			values = new SortedDictionary<string, int>();
			if (File.Exists(FilePath))
			{
				foreach (string line in File.ReadAllLines(FilePath).Where(l => l.Contains('=')))
				{
					int eq = line.LastIndexOf('=');
					values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
				}
			}
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			Load();
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		/// <summary>
		/// Writes the whole file on every call, where Unity keeps the change in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Load();
			values[key] = value;
			Save();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine(message);
		}
	}
}
