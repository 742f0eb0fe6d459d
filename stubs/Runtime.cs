// Stand-in for the Unity engine's Time, Application, Screen, PlayerPrefs, Input, Debug and the
// attributes that scripts carry. Time is game time that the host advances; PlayerPrefs live in a
// file whose path is a setting; Input holds what the host set for one frame, and the keys and axes
// that it holds until released.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 1f / 3f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			time = deltaTime = realtimeSinceStartup = fixedTime = 0;
			timeScale = 1;
			frameCount = 0;
		}

		internal static void Advance(float dt)
		{
			frameCount++;
			realtimeSinceStartup += dt;
			deltaTime = Math.Min(dt, maximumDeltaTime) * timeScale;
			time += deltaTime;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;

		// Loaded at the end of the frame, as Unity does.
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }

		public static void LoadLevel(string name) { Engine.RequestLevel(Engine.SceneIndex(name)); }

		public static void Quit() { Engine.Quit(); }

		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public enum ScreenOrientation { AutoRotation = 5 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static ScreenOrientation orientation { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string filePath = "PlayerPrefs.prefs";

		/// <summary>The file the keys are kept in; setting it loads that file's keys.</summary>
		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(filePath))
					foreach (string line in File.ReadAllLines(filePath))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string text = Uri.UnescapeDataString(p[2]);
						values[Uri.UnescapeDataString(p[1])] = p[0] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
							: p[0] == "float" ? (object)float.Parse(text, CultureInfo.InvariantCulture) : text;
					}
				return values;
			}
		}

		/// <summary>Every key and its value, for the host to print.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All() { return Values.OrderBy(v => v.Key, StringComparer.Ordinal); }

		public static void Save()
		{
			File.WriteAllLines(filePath, Values.Select(v =>
				(v.Value is int ? "int" : v.Value is float ? "float" : "string") + "\t" + Uri.EscapeDataString(v.Key) + "\t"
				+ Uri.EscapeDataString(Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		RightShift = 303, LeftShift = 304,
	}

	public static class Input
	{
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		// The Input Manager's virtual buttons that scripts read, on their default keys.
		static readonly Dictionary<string, KeyCode> buttonKeys = new Dictionary<string, KeyCode> { { "Jump", KeyCode.Space } };
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly bool[] mouseDown = new bool[3], mouseUp = new bool[3];

		public static Vector3 mousePosition { get; set; }

		/// <summary>Host: a touch that begins this frame at a screen point (also a left click there).</summary>
		public static void AddTouch(Vector2 position)
		{
			touches.Add(new Touch { position = position, phase = TouchPhase.Began });
			mousePosition = position;
			mouseDown[0] = true;
		}

		/// <summary>Host: a key pressed this frame; a held key stays down until ReleaseKey.</summary>
		public static void PressKey(KeyCode key, bool held = false)
		{
			keysDown.Add(key);
			if (held) keysHeld.Add(key);
		}

		public static void ReleaseKey(KeyCode key) { keysHeld.Remove(key); }

		/// <summary>Host: the value of a virtual axis (such as "Horizontal"), held until set again.</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }

		// The mouse button pressed this frame (by Engine.Click).
		internal static void PressMouse(int button) { mouseDown[button] = true; }

		/// <summary>Host: the mouse button released this frame.</summary>
		public static void ReleaseMouse(int button) { mouseUp[button] = true; }

		// The frame's presses end; held keys, axes and the pointer's place too when all is cleared.
		internal static void Clear(bool all = false)
		{
			touches.Clear();
			keysDown.Clear();
			if (all)
			{
				keysHeld.Clear();
				axes.Clear();
				mousePosition = Vector3.zero;
			}
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
		}

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || mouseDown.Any(b => b); } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key); }
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key) || keysHeld.Contains(key); }
		public static bool GetButtonDown(string name) { return buttonKeys.TryGetValue(name, out KeyCode key) && GetKeyDown(key); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public abstract class PropertyAttribute : Attribute { }
}
