// Stand-in for the Unity engine (UnityEngine): application, scenes, PlayerPrefs, input fed by the
// host, resources registered by the host, layers from the project's settings file, screen, debug
// output and the Android bridge (written to the console). Not Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum SystemLanguage { English, Turkish, French, German, Italian, Portuguese, Spanish }
	public enum KeyCode { A, Q, S, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		/// <summary>Stand-in record of OpenURL calls and whether Quit was called.</summary>
		public static readonly List<string> openedUrls = new List<string>();
		public static bool quitCalled;

		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
			Player.LoadScene(name);
		}
		public static AsyncOperation LoadLevelAsync(string name) { return Player.LoadSceneAtEndOfFrame(name); }
		/// <summary>
		/// Only records and logs the URL here, unlike Unity, which opens it in the system's browser
		/// or handler.
		/// </summary>
		public static void OpenURL(string url) { openedUrls.Add(url); Debug.Log("OpenURL " + url); }
		/// <summary>
		/// Only sets the flag here, unlike Unity, which ends the player.
		/// </summary>
		public static void Quit() { quitCalled = true; Debug.Log("Quit"); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		/// <summary>Stand-in: the file the host names; prefs are read from it at first use and written on each change.</summary>
		public static string FilePath;

		static Dictionary<string, object> Values()
		{
			if (values != null) return values;
			values = new Dictionary<string, object>();
			if (FilePath != null && File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					values[p[1]] = p[0] == "i" ? int.Parse(p[2]) : p[0] == "f" ? float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture) : (object)p[2];
				}
			return values;
		}
		static void Set(string key, object value)
		{
			Values()[key] = value;
			Save();
		}
		/// <summary>
		/// The whole file is rewritten on every change here, unlike Unity, which writes prefs to
		/// disk on PlayerPrefs.Save or on quit.
		/// </summary>
		static void Save()
		{
			if (FilePath == null) return;
			File.WriteAllLines(FilePath, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" +
				(kv.Value is float ? ((float)kv.Value).ToString(System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString())));
		}
		/// <summary>Stand-in: forgets what is in memory so that the next use reads the file again.</summary>
		public static void Forget() { values = null; }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values().TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values().TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static void DeleteKey(string key) { Values().Remove(key); Save(); }
		public static void DeleteAll() { Values().Clear(); Save(); }
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly bool[] held = new bool[3], heldBefore = new bool[3];
		/// <summary>Stand-in: keys pressed this frame, touches and the pointer, set by the host before a frame.</summary>
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static void SetMouseButton(int button, bool down) { held[button] = down; }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return held[button] && !heldBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !held[button] && heldBefore[button]; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			Array.Copy(held, heldBefore, held.Length);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		/// <summary>Stand-in: the host registers a prefab, built while inactive, under the name the scripts load.</summary>
		public static void Register(string name, GameObject prefab)
		{
			Player.MakeAsset(prefab);
			prefab.activeSelfValue = true;
			prefabs[name] = prefab;
		}
		public static Object Load(string name) { return Load(name, typeof(Object)); }
		public static Object Load(string name, Type type)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(name, out prefab) && type.IsAssignableFrom(typeof(GameObject))) return prefab;
			// Any name asked for as a Material gives a new material here, even with nothing
			// registered under it, unlike Unity, which returns null when no asset matches.
			if (type == typeof(Material)) return new Material(Shader.Find("Diffuse")) { name = name };
			return null;
		}
		public static void UnloadUnusedAssets() { }
	}

	public struct LayerMask
	{
		static string[] layers;
		public static int NameToLayer(string layerName)
		{
			if (layers == null)
			{
				string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
				layers = File.ReadAllLines(file).SkipWhile(l => l.Trim() != "layers:").Skip(1)
					.TakeWhile(l => l.TrimStart().StartsWith("-")).Select(l => l.Trim().Substring(1).Trim()).ToArray();
			}
			return Array.IndexOf(layers, layerName);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here unless the host assigns them, unlike Unity, which reports the size of
		/// the real screen or window.
		/// </summary>
		public static int width = 800, height = 480;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		internal static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		/// <summary>
		/// Does nothing here, unlike Unity, which pauses the editor.
		/// </summary>
		public static void Break() { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}

	public class AndroidJavaClass
	{
		readonly string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("AndroidJavaClass " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
}
