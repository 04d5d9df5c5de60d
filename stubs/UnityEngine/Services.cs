// Stand-in for Unity's static services (the engine is not rebuilt): Time, Application, Screen, Input, PlayerPrefs, Debug, settings; the driver sets their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
		internal static void Reset()
		{
			deltaTime = time = 0;
			frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f;
		}
	}

	public enum SystemLanguage { English, German, Russian, Ukrainian }

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool allowSceneActivation = true;
		public bool isDone { get { return done; } }
	}

	public static class Application
	{
		public static readonly List<string> OpenedURLs = new List<string>(); // every OpenURL call, for the driver
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate = -1;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { EngineHost.RequestLevel(name, null); }
		public static AsyncOperation LoadLevelAsync(string name) { var op = new AsyncOperation(); EngineHost.RequestLevel(name, op); return op; }
		public static void OpenURL(string url) { OpenedURLs.Add(url); EngineHost.AddLog("Application.OpenURL: " + url); }
		/// <summary>
		/// This only logs the call, whereas Unity's Quit closes the player and is ignored in the
		/// editor.
		/// </summary>
		public static void Quit() { EngineHost.AddLog("Application.Quit"); }
		internal static void Reset()
		{
			OpenedURLs.Clear(); systemLanguage = SystemLanguage.English;
			targetFrameRate = -1; loadedLevel = -1; loadedLevelName = "";
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		/// <summary>
		/// The fullscreen argument is ignored and the new size shows at once, whereas Unity applies
		/// a resolution change only when the current frame finishes.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
		internal static void Reset() { width = 1280; height = 720; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { Escape = 27 }

	// Input for a frame: the driver sets it; touches and the down/up flags are cleared after each frame
	public static class Input
	{
		static readonly List<Touch> touchList = new List<Touch>();
		static readonly HashSet<int> mouseUp = new HashSet<int>();
		static readonly HashSet<KeyCode> keyHeld = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; set; }

		public static void SetTouches(params Touch[] touches) { touchList.Clear(); touchList.AddRange(touches); }
		public static void SetMouseButtonUp(int button) { mouseUp.Add(button); }
		public static void SetKey(KeyCode key, bool pressed) { if (pressed) keyHeld.Add(key); else keyHeld.Remove(key); }

		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int i) { return touchList[i]; }
		public static bool GetMouseButtonUp(int b) { return mouseUp.Contains(b); }
		public static bool GetKey(KeyCode k) { return keyHeld.Contains(k); }

		internal static void EndFrame() { touchList.Clear(); mouseUp.Clear(); }
		internal static void Clear()
		{
			EndFrame(); keyHeld.Clear(); mousePosition = Vector3.zero;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the life of the process, whereas Unity writes
		/// PlayerPrefs to persistent storage that outlasts the run.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { object v; return prefs.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return prefs.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { prefs.Remove(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		static string Text(object m) { return m == null ? "Null" : m.ToString(); }
		public static void Log(object message) { EngineHost.AddLog(Text(message)); }
		/// <summary>
		/// Warnings here, and errors in the next method, go to the same log as Log with no severity
		/// mark, unlike Unity, which flags them as warnings and errors.
		/// </summary>
		public static void LogWarning(object message) { EngineHost.AddLog(Text(message)); }
		public static void LogError(object message) { EngineHost.AddLog(Text(message)); }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit;
		internal static void Reset() { masterTextureLimit = 0; }
	}

	public static class RenderSettings
	{
		public static Material skybox = new Material("Default-Skybox");
		internal static void Reset() { skybox = new Material("Default-Skybox"); }
	}

	public static class SystemInfo
	{
		// stable per machine: a hash of the machine name
		public static string deviceUniqueIdentifier { get { return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); } }
	}

	public static class AudioListener
	{
		public static bool pause;
	}
}
