// Stand-in for the Unity 4 engine (UnityEngine): Application (scene loading, platform, genuine check),
// AsyncOperation, PlayerPrefs (a file in the data folder), Resources, Debug, QualitySettings and Handheld
// (WWW and AssetBundle are in WWW.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class Application
	{
		Application() { }
		internal static string dataDir = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
		/// <summary>A desktop player (no named member of RuntimePlatform: the game has code only for the mobile ones).</summary>
		internal static RuntimePlatform platformValue = (RuntimePlatform)2;

		public static void LoadLevel(string name) { Runtime.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string levelName) { return Runtime.RequestLoadAsync(levelName); }
		/// <summary>
		/// Only logs the address, where Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Debug.Log("Application.Quit"); Runtime.quitRequested = true; }
		public static RuntimePlatform platform { get { return platformValue; } }
		/// <summary>
		/// Always false here, so any check of it reads the build as altered; Unity reports true for
		/// a build that was not changed after it was built.
		/// </summary>
		public static bool genuine { get { return false; } }
		public static bool genuineCheckAvailable { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static bool isLoadingLevel { get { return Runtime.isLoading; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return Runtime.loadedLevel; } }
		public static string persistentDataPath { get { return dataDir; } }
	}

	public sealed class AsyncOperation
	{
		internal string level;
		internal bool isDone;
		internal AsyncOperation() { }
		public float progress { get; internal set; }
	}

	public sealed class PlayerPrefs
	{
		PlayerPrefs() { }
		static Dictionary<string, string> prefs = new Dictionary<string, string>();
		static string File { get { return Path.Combine(Application.dataDir, "PlayerPrefs.txt"); } }

		/// <summary>Reads the prefs file of the data folder (one key=value a line, escaped).</summary>
		internal static void Load()
		{
			prefs = new Dictionary<string, string>();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				int i = line.IndexOf('=');
				if (i > 0) prefs[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
			}
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("=", "\\e"); }
		static string Unescape(string s) { return s.Replace("\\e", "=").Replace("\\n", "\n").Replace("\\\\", "\\"); }

		public static string GetString(string key) { return prefs.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value ?? ""; }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.dataDir);
			var lines = new List<string>();
			foreach (var kv in prefs) lines.Add(Escape(kv.Key) + "=" + Escape(kv.Value));
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public sealed class Resources
	{
		Resources() { }
		/// <summary>Prefabs the host registers by resource path.</summary>
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (prefabs.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o)) return o;
			if (systemTypeInstance == typeof(GameObject)) return null;
			if (systemTypeInstance == typeof(Font)) return new Font { name = path };
			// For a path with no registered prefab, asking for a Font, a texture or a plain Object
			// gives a new blank asset named after the path, where Unity gives null when no asset
			// exists at that path.
			if (systemTypeInstance == typeof(Object) || typeof(Texture).IsAssignableFrom(systemTypeInstance)) return new Texture2D(Path.GetFileName(path));
			return null;
		}
		/// <summary>
		/// Frees nothing here; Unity unloads assets that nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public sealed class Debug
	{
		Debug() { }
		/// <summary>Every logged line, for tests.</summary>
		internal static readonly List<string> lines = new List<string>();
		static void Write(string kind, object message)
		{
			string line = kind + (message == null ? "Null" : message.ToString());
			if (lines.Count >= 20000) lines.RemoveRange(0, 10000);
			lines.Add(line);
			Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}

	public sealed class QualitySettings
	{
		QualitySettings() { }
		internal static int level = 3;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Math.Max(0, Math.Min(5, index)); }
	}

	public sealed class Handheld
	{
		Handheld() { }
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			// Only logs the path, where Unity plays the movie full screen on a handheld device.
			Debug.Log("Movie " + path + " played");
		}
	}
}
