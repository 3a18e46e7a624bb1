// Stand-in for Unity's Application, Input, PlayerPrefs and Debug (not Unity's code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; private set; }

		/// <summary>Destroys every object of the scene and builds the named one with the start's builder.</summary>
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Engine.Load(name);
		}

		public static void Quit() { Engine.Quitting = true; }

		public static SystemLanguage systemLanguage
		{
			get { return (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("fr") ? SystemLanguage.French : SystemLanguage.English; }
		}
	}

	/// <summary>The pointer is in world units; a button or key is down on the frame of its press only.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
	}

	/// <summary>Ints in a text file, one "key=value" a line: PLAYERPREFS names it, else PlayerPrefs.txt.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> prefs;
		private static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

		private static Dictionary<string, int> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, int>();
					if (File.Exists(Path))
					{
						foreach (var line in File.ReadAllLines(Path).Where(l => l.Contains('=')))
						{
							int at = line.LastIndexOf('=');
							prefs[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
						}
					}
				}
				return prefs;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Prefs.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void Save() { File.WriteAllLines(Path, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
