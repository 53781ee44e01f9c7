// Stand-in for Unity's services: Time on a fixed step, Debug, PlayerPrefs kept in a file,
// Application, Screen, QualitySettings, SystemInfo, Resources, and Input fed by the host.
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
		/// <summary>
		/// Time moves only by the engine's fixed step, not by measured frame time as in Unity.
		/// </summary>
		internal static void Advance(float step) { deltaTime = step; time += step; }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error here, not to Unity's console or log file.
		/// </summary>
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Kept in the file named by the environment variable PLAYERPREFS, else PlayerPrefs.txt.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = Load();
		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") is string p && p != "" ? p : "PlayerPrefs.txt";

		static Dictionary<string, string> Load()
		{
			var d = new Dictionary<string, string>();
			if (File.Exists(Path))
				foreach (var line in File.ReadAllLines(Path))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0) d[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
				}
			return d;
		}

		/// <summary>Forgets every pref and reads the file again (a new start of the game).</summary>
		public static void Reload()
		{
			values.Clear();
			foreach (var pair in Load()) values[pair.Key] = pair.Value;
		}

		public static void Save() =>
			File.WriteAllLines(Path, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) =>
			values.TryGetValue(key, out var s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var s) ? s : defaultValue;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, WP8Player }

	public static class Application
	{
		/// <summary>
		/// Read from the PLATFORM variable, and Android when that is unset or unknown, not the
		/// platform actually running as in Unity.
		/// </summary>
		public static RuntimePlatform platform =>
			Enum.TryParse(Environment.GetEnvironmentVariable("PLATFORM"), out RuntimePlatform p) ? p : RuntimePlatform.Android;
		public static bool isPlaying => true;
		public static void LoadLevel(string name) => Engine.RequestLevel(name);
		/// <summary>
		/// Prints the URL instead of opening it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 whatever the display, unlike Unity.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
		public static int sleepTimeout { get; set; }
	}

	public static class QualitySettings
	{
		public static int level { get; private set; }
		public static void SetQualityLevel(int index) => level = index;
	}

	public static class SystemInfo
	{
		public static string operatingSystem => "Android OS 4.4.2 / API-19";
		public static string deviceUniqueIdentifier => Environment.MachineName;
	}

	public static class Resources
	{
		/// <summary>Assets aren't here: a named blank texture stands for what the path names.</summary>
		public static Object LoadAssetAtPath(string path, Type type) =>
			type == typeof(Texture2D) ? new Texture2D(1, 1) { name = System.IO.Path.GetFileNameWithoutExtension(path) } : null;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftShift = 304
	}

	/// <summary>Input fed by the host: touches, keys pressed for a frame or held, and the axes that follow them.</summary>
	public static class Input
	{
		static readonly List<Touch> pending = new List<Touch>();
		static Touch[] current = new Touch[0];
		static readonly Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), queued = new HashSet<KeyCode>();

		/// <summary>A touch at that screen point: it begins in the next frame and ends in the one after.</summary>
		public static void Tap(Vector2 position) => pending.Add(new Touch { position = position, phase = TouchPhase.Began });
		/// <summary>A key pressed in the next frame and held for that much game time.</summary>
		public static void Press(KeyCode key, float seconds = 0)
		{
			queued.Add(key);
			held[key] = Time.time + Engine.Step + seconds;
		}

		internal static void NextFrame()
		{
			current = current.Where(t => t.phase == TouchPhase.Began).Select(t => new Touch { position = t.position, phase = TouchPhase.Ended })
				.Concat(pending).ToArray();
			pending.Clear();
			down.Clear(); up.Clear();
			foreach (var k in queued) down.Add(k);
			queued.Clear();
			foreach (var k in held.Where(h => h.Value < Time.time - Engine.Step / 2 && !down.Contains(h.Key)).Select(h => h.Key).ToList())
			{
				held.Remove(k);
				up.Add(k);
			}
		}

		public static Touch[] touches => current;
		public static int touchCount => current.Length;
		/// <summary>
		/// The button number is ignored: any current touch counts as pressed.
		/// </summary>
		public static bool GetMouseButton(int button) => current.Length > 0;
		public static bool GetKey(KeyCode key) => held.ContainsKey(key);
		public static bool GetKey(string name) => GetKey(Key(name));
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKeyUp(string name) => GetKeyUp(Key(name));

		/// <summary>Unity's key names: "a", "1", "escape", "left shift", "up"…</summary>
		public static KeyCode Key(string name)
		{
			name = name.Trim().ToLowerInvariant();
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			if (name.Length == 1 && char.IsLetter(name[0])) return KeyCode.A + (name[0] - 'a');
			var compact = name.Replace(" ", "");
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
			{
				var n = k.ToString().ToLowerInvariant();
				if (n == compact || n == compact + "arrow") return k;
			}
			// An unknown name gives None, so the string overloads answer false where Unity throws
			// an ArgumentException.
			return KeyCode.None;
		}

		/// <summary>Horizontal and Vertical follow WASD and the arrows; the mouse axes stay at rest.</summary>
		public static float GetAxis(string axis)
		{
			float Pair(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2) =>
				(GetKey(plus) || GetKey(plus2) ? 1 : 0) - (GetKey(minus) || GetKey(minus2) ? 1 : 0);
			// Values jump straight to -1, 0 or 1 with no smoothing, and an unknown axis gives 0
			// where Unity throws.
			return axis switch
			{
				"Horizontal" => Pair(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow),
				"Vertical" => Pair(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow),
				_ => 0
			};
		}
	}
}

namespace UnityEngine
{
	public static class Handheld
	{
		public static void ClearShaderCache() { }
	}
}
