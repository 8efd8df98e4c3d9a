// Stand-in for Unity's static services: Input (set by the host as a device would), Time, PlayerPrefs (kept in a
// file by the host), Application, Random, Resources (the game's Resources folder beside the build), Screen, Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Backspace, Escape, A, D, S, W }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>What the device reports this frame; the host sets it and the engine clears it after the frame.</summary>
	public static class Input
	{
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static bool mouseButtonUp;
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
		internal static void Clear() { keysDown.Clear(); touches = new Touch[0]; mouseButtonUp = false; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static double time;
	}

	public static class Screen
	{
		public static int width = 1280, height = 720;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Log("" + message);
		public static void LogError(object message) => Engine.Log("Error: " + message);
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public enum SystemLanguage { English, French, German, Italian, Japanese, Portuguese, Russian, Spanish, Unknown }

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel => 0;
		public static SystemLanguage systemLanguage =>
			Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void LoadLevelAsync(int index) => Engine.pendingLevel = index;
	}

	public static class Random
	{
		static System.Random generator = new System.Random();
		public static int seed { set => generator = new System.Random(value); }
		public static int Range(int min, int max) => generator.Next(min, max);
	}

	public static class Resources
	{
		/// <summary>PATH.xml or PATH.txt as a TextAsset, PATH.png as a Sprite; null when missing.</summary>
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (type == typeof(Sprite) && File.Exists(file + ".png")) return new Sprite { name = path };
			string text = new[] { ".xml", ".txt" }.Select(e => file + e).FirstOrDefault(File.Exists);
			if (type == typeof(TextAsset) && text != null) return new TextAsset { name = path, text = File.ReadAllText(text) };
			return null;
		}
	}

	/// <summary>Int, float and string values by key; the host loads them from a file at start and saves them on exit.</summary>
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();

		/// <summary>One line a key: "key TYPE value", TYPE being int, float or string.</summary>
		public static IEnumerable<string> Lines() => values.Select(p => p.Key + " " + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + " " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));

		public static void Load(string file)
		{
			values.Clear();
			if (!File.Exists(file)) return;
			foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split(' ', 3)).Where(f => f.Length == 3))
				values[f[0]] = f[1] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture) : f[1] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
		}

		public static void Save(string file) => File.WriteAllLines(file, Lines());
	}
}
