// Stand-in for the Unity engine (not the engine): Time, Input, Screen, Application, PlayerPrefs,
// Debug, LayerMask and RenderSettings, written from the scripts' calls; and Host, the host side.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1.0f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Advance(float seconds)
		{
			deltaTime = seconds * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += seconds;
		}
	}

	public static class Input
	{
		internal static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static float scroll;

		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Always 0 here, so no touch input ever arrives. Unity reports the current touches on
		/// touch devices.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new System.ArgumentException("no touch " + index); }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axisName) { return axisName == "Mouse ScrollWheel" ? scroll : 0; }

		internal static void EndFrame()
		{
			down = new bool[3];
			up = new bool[3];
			keysDown.Clear();
			scroll = 0;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static string loadedLevelName { get; internal set; } = "";

		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "fr": return SystemLanguage.French;
					case "es": return SystemLanguage.Spanish;
					case "de": return SystemLanguage.German;
					default: return SystemLanguage.English;
				}
			}
		}

		public static void LoadLevel(string name) { Scene.levelToLoad = name; }
	}

	/// <summary>
	/// Held only in memory for the life of the process. Unity writes PlayerPrefs to persistent
	/// storage, so they survive a restart.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
		public static void LogError(object message) { System.Console.WriteLine("Error: " + message); }
	}

	public struct LayerMask
	{
		static Dictionary<string, int> layers;

		// The project's own layers come from Layers.json beside the binaries.
		public static int NameToLayer(string layerName)
		{
			if (layers == null)
				layers = JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Layers.json")));
			int layer;
			return layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	// Host side (not Unity API): what the engine's host does, for example/ and tests/ only.
	public static class Host
	{
		public static void Frame(float seconds = 1 / 60f) { Scene.Frame(seconds); }

		public static void Frames(int count, float seconds = 1 / 60f)
		{
			for (int i = 0; i < count; i++) Scene.Frame(seconds);
		}

		public static void SetScreen(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		public static void MoveMouse(Vector3 position) { Input.mousePosition = position; }

		public static void Press(int button = 0)
		{
			Input.held[button] = true;
			Input.down[button] = true;
		}

		public static void Release(int button = 0)
		{
			Input.held[button] = false;
			Input.up[button] = true;
		}

		public static void PressKey(KeyCode key) { Input.keysDown.Add(key); }
		public static void Scroll(float amount) { Input.scroll = amount; }
		// The live components of a type in the scene, in the order their objects were made.
		public static List<T> FindAll<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Scene.objects.ToArray())
				foreach (Component c in go.components)
					if (c is T && !c.destroyed) found.Add((T)c);
			return found;
		}

		// A fresh scene at level `level`, with time back to its defaults; saved prefs stay.
		public static void Clear(string level = "")
		{
			Scene.Clear();
			Input.EndFrame();
			Input.held = new bool[3];
			Input.mousePosition = Vector3.zero;
			Time.timeScale = 1.0f;
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = level;
		}
	}
}
