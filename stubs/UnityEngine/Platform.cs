// Stand-in for the Unity engine (Application, Time, Input, PlayerPrefs, Screen, Debug, Random, Resources)
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
		/// <summary>
		/// Fixed at one level, and the async load below ignores its index and is done at once;
		/// Unity would load the scene.
		/// </summary>
		public static int levelCount { get { return 1; } }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return new AsyncOperation { isDone = true }; }
		public static void OpenURL(string url) { Engine.Out.WriteLine("OpenURL: " + url); }
		public static void ExternalCall(string functionName, params object[] args) { Engine.Out.WriteLine("ExternalCall: " + functionName + "(" + string.Join(", ", args) + ")"); }
		public static void Quit() { Engine.quitting = true; }
	}

	public static class Time
	{
		internal static double clock;
		internal static int frameCount;
		public static float time { get { return (float)clock; } }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)clock; } }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		/// <summary>
		/// Same test as GetKeyDown here; Unity's GetKeyUp is true only in the frame the key is
		/// released, not while it is down.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return pressed.Contains(key); }
	}

	// kept in a key=value text file
	public static class PlayerPrefs
	{
		static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;
		public static string FilePath { get { return path; } set { path = value; prefs = null; } }

		static Dictionary<string, string> Prefs()
		{
			if (prefs != null) return prefs;
			prefs = new Dictionary<string, string>();
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
				{
					int i = line.IndexOf('=');
					if (i > 0) prefs[line.Substring(0, i)] = Unescape(line.Substring(i + 1));
				}
			return prefs;
		}
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) sb.Append(s[i] == '\\' && i + 1 < s.Length ? (s[++i] == 'n' ? '\n' : s[i]) : s[i]);
			return sb.ToString();
		}
		public static bool HasKey(string key) { return Prefs().ContainsKey(key); }
		public static void SetString(string key, string value) { Prefs()[key] = value ?? ""; }
		public static string GetString(string key) { string v; return Prefs().TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Prefs()) sb.Append(kv.Key).Append('=').Append(kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n")).Append('\n');
			File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
		}
	}

	public static class Screen
	{
		public static bool fullScreen { get; set; }
		public static Resolution[] GetResolution { get { return new[] { new Resolution { width = 1024, height = 768 } }; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Random
	{
		static readonly System.Random rnd = new System.Random();
		public static int Range(int min, int max) { lock (rnd) return max > min ? rnd.Next(min, max) : min; }
	}

	public static class Resources
	{
		// Resources/<path>.<any extension> beside the program
		public static TextAsset Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string dir = Path.GetDirectoryName(file);
			if (!Directory.Exists(dir)) return null;
			foreach (string f in Directory.GetFiles(dir, Path.GetFileName(file) + ".*"))
				if (!f.EndsWith(".meta")) return new TextAsset(File.ReadAllText(f));
			return null;
		}
	}
}
