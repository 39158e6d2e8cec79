// Stand-in for the engine's static services: time, application, log, input, preferences, GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;

		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
			timeScale = 1f;
		}

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			// Real time moves only by the step passed in, while Unity's realtimeSinceStartup
			// follows the wall clock.
			realtimeSinceStartup += step;
		}
	}

	public enum RuntimePlatform
	{
		WindowsWebPlayer,
		OSXWebPlayer,
		Android,
		LinuxPlayer,
	}

	public static class Application
	{
		internal static bool g_quit;
		internal static bool g_isEditor;
		static string g_dataPath = Path.GetFullPath("Data");
		static string g_persistentDataPath = Path.GetFullPath("Persistent");

		public static bool isEditor { get { return g_isEditor; } }
		public static bool isPlaying { get { return true; } }
		public static bool isLoadingLevel { get { return Host.IsLoading; } }
		public static string dataPath { get { return g_dataPath; } }
		public static string persistentDataPath { get { return g_persistentDataPath; } }
		/// <summary>
		/// This is always LinuxPlayer, while Unity reports the platform the game is actually
		/// running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		internal static void Reset(string folder)
		{
			g_quit = false;
			g_isEditor = false;
			g_dataPath = Path.Combine(folder, "Data");
			g_persistentDataPath = Path.Combine(folder, "Persistent");
			Directory.CreateDirectory(g_dataPath);
			Directory.CreateDirectory(g_persistentDataPath);
		}

		public static void Quit()
		{
			if (!g_quit)
			{
				g_quit = true;
				Host.OnQuit();
				PlayerPrefs.Save();
			}
		}
	}

	public static class Debug
	{
		static void Write(string line)
		{
			Host.Log.Add(line);
			Console.WriteLine(line);
		}

		public static void Log(object message) { Write(Convert.ToString(message)); }
		public static void LogWarning(object message) { Write("Warning: " + message); }
		/// <summary>
		/// The context is ignored, while Unity uses it to point the editor at the object the
		/// message is about.
		/// </summary>
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { LogError(exception); }

		/// <summary>Nothing is drawn: the line is kept for the host to read.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { Host.DrawnLines.Add((start, end, color)); }
	}

	public enum KeyCode
	{
		None,
		Escape,
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.g_keysDown.Contains(key); }
	}

	/// <summary>Kept on disk as the engine does: PlayerPrefs.json beside Data and Persistent, written by Save and on quit.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> g_prefs = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Path.GetDirectoryName(Application.dataPath), "PlayerPrefs.json"); } }

		internal static void Load()
		{
			g_prefs.Clear();
			if (File.Exists(FilePath))
			{
				foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
				{
					g_prefs[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : pair.Value.GetString();
				}
			}
		}

		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(g_prefs)); }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return g_prefs.TryGetValue(key, out value) && value is T t ? t : defaultValue;
		}

		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static void SetString(string key, string value) { g_prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { g_prefs[key] = value; }
		public static bool HasKey(string key) { return g_prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { g_prefs.Remove(key); }
	}

	public static class GUILayout
	{
		/// <summary>Nothing is drawn; the label is kept for the host to read.</summary>
		public static void Label(string text) { Host.GuiLabels.Add(text); }
	}
}
