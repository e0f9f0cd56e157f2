// Stand-in for the Unity engine's platform services: Input, Screen, Application, PlayerPrefs, Resources, scenes and Analytics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// PlayerPrefs loads its file on first use and writes it only on Save, and
	/// SetPersistentDataPath drops the loaded values so the next read comes from the new folder.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	// The host sets what the player's fingers, mouse and buttons do.
	public static class Input
	{
		static Touch[] touchList = new Touch[0];
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<string> buttons = new HashSet<string>();
		static readonly bool[] mouse = new bool[3];
		public static Vector3 mousePosition { get; private set; }

		public static void SetTouches(params Touch[] touches) { touchList = touches ?? new Touch[0]; }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetMouse(Vector3 position, int button, bool down) { mousePosition = position; if (button >= 0 && button < 3) mouse[button] = down; }
		internal static void Reset() { touchList = new Touch[0]; axes.Clear(); buttons.Clear(); Array.Clear(mouse, 0, 3); mousePosition = Vector3.zero; }

		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
		public static float GetAxisRaw(string name) => Math.Sign(GetAxis(name));
		public static bool GetButton(string name) => buttons.Contains(name);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1920 by 1080; the engine reports the real screen size.
		/// </summary>
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
	}

	public static class Application
	{
		static string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		public static string persistentDataPath
		{
			get
			{
				if (string.IsNullOrEmpty(dataDir)) dataDir = Path.Combine(Path.GetTempPath(), "game-data");
				Directory.CreateDirectory(dataDir);
				return dataDir;
			}
		}
		public static void SetPersistentDataPath(string path) { dataDir = path; PlayerPrefs.Reload(); }
		public static string dataPath => Path.Combine(ProjectRoot(), "Assets");
		public static void Quit() => Engine.Quit();

		// The folder that holds Assets/: the current one or the nearest parent that has it.
		internal static string ProjectRoot()
		{
			for (string d = Directory.GetCurrentDirectory(); d != null; d = Path.GetDirectoryName(d))
				if (Directory.Exists(Path.Combine(d, "Assets"))) return d;
			return Directory.GetCurrentDirectory();
		}
	}

	// Int, float and string values kept in one file under persistentDataPath, so a save outlives the program.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
					}
				return values;
			}
		}
		internal static void Reload() { values = null; }

		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value ?? "";
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void Save()
		{
			var inv = System.Globalization.CultureInfo.InvariantCulture;
			File.WriteAllLines(FilePath, Values.Select(kv =>
				(kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(kv.Key) + "\t" +
				Uri.EscapeDataString(kv.Value is float f ? f.ToString("R", inv) : kv.Value.ToString())));
		}
	}

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
	}

	public static class Resources
	{
		// Text assets are Assets/Resources/<path>.txt.
		public static Object Load(string path, Type type)
		{
			string file = Path.Combine(Application.dataPath, "Resources", path + ".txt");
			// Only text assets from .txt files load; the engine also loads other file kinds and
			// asset types, which give null here.
			if (typeof(TextAsset).IsAssignableFrom(type) || type == typeof(Object))
				return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	// The scene's objects go and the host builds scene n again at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene(int index) => LoadScene(index, LoadSceneMode.Single);
		/// <summary>
		/// The mode is ignored, so Additive also replaces the scene, unlike the engine.
		/// </summary>
		public static void LoadScene(int index, LoadSceneMode mode) { Engine.pendingScene = index; }
		public static AsyncOperation LoadSceneAsync(int index)
		{
			Engine.pendingScene = index;
			return Engine.pendingSceneOp = new AsyncOperation();
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	// Plain: prints the event.
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string name, IDictionary<string, object> data = null)
		{
			Debug.Log("Analytics " + name + (data == null ? "" : " " + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value))));
			return AnalyticsResult.Ok;
		}
	}
}
