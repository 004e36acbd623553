// Stand-in for UnityEngine's Time, Application, Debug, Screen, Input, PlayerPrefs and Resources: fixed frames
// of 0.02 s, scenes built by the host, logs to standard output, input set by the host, prefs kept in a file,
// prefabs from the host's registry.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		/// <summary>
		/// Each frame lasts Engine.FrameTime here, so deltaTime is that fixed step times timeScale,
		/// where Unity measures the real frame; realtimeSinceStartup also grows by the fixed step,
		/// not the wall clock.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		/// <summary>
		/// Read-only and tied to the frame step here, unlike Unity, where it can be set on its own.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameTime; } }
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			time += deltaTime;
			realtimeSinceStartup += Engine.FrameTime;
			frameCount++;
		}
		internal static void Reset() { time = 0; realtimeSinceStartup = 0; frameCount = 0; timeScale = 1f; }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool isEditor { get { return false; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.LoadLevel(name, true); }
	}

	public static class Debug
	{
		public static TextWriter output = Console.Out;
		public static void Log(object message) { output.WriteLine(message); }
		public static void LogWarning(object message) { output.WriteLine("Warning: " + message); }
		public static void LogError(object message) { output.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { output.WriteLine("Exception: " + e); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1280 by 720 whatever the display, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum KeyCode
	{
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Escape, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow,
		Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5,
		Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11,
		Mouse0, Mouse1, Mouse2
	}

	// Keys, axes and the mouse (one touch) as the host sets them; "down"/"up" last one frame.
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Gives the value last set by SetAxis with no smoothing, unlike Unity's keyboard axes,
		/// which ease toward it.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains(KeyCode.Mouse0 + button); }

		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) down.Add(key);
			if (!pressed && held.Remove(key)) up.Add(key);
		}
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void EndFrame() { down.Clear(); up.Clear(); }
		internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); mousePosition = Vector3.zero; }
	}

	// Kept in a file "prefs.txt" in the folder the host names, one "key<TAB>value" a line.
	public static class PlayerPrefs
	{
		static string folder = ".";
		static Dictionary<string, string> values;

		public static void SetFolder(string path)
		{
			folder = path;
			Directory.CreateDirectory(path);
			values = null;
		}

		static string FilePath { get { return Path.Combine(folder, "prefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = Unescape(line.Substring(tab + 1));
					}
				return values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) { return s.Replace("\\r", "\r").Replace("\\n", "\n").Replace("\\\\", "\\"); }

		/// <summary>
		/// Every set rewrites the file at once, where Unity writes on Save or on quitting.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		static bool TryGet(string key, out string value) { return Values.TryGetValue(key, out value); }

		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			string v; float f;
			return TryGet(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return TryGet(key, out v) ? v : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) lines.Add(pair.Key + "\t" + Escape(pair.Value));
			Directory.CreateDirectory(folder);
			File.WriteAllLines(FilePath, lines);
		}
	}

	// Resources.Load answers from the host's registry of prefabs and assets.
	public static class Resources
	{
		static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
		public static void Register(string path, Object asset) { registry[path] = asset; }
		public static Object Load(string path) { Object o; return registry.TryGetValue(path, out o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
		/// <summary>
		/// Does nothing here, where Unity unloads assets nothing references.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}
}
