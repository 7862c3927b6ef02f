// Stand-in for the Unity engine (not Unity's code): the frame loop, scenes, saved prefs, resources,
// input, time and the log. EngineHost is the host's side: what the engine's player would do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The host's handle on the stand-in: steps frames, builds scenes, feeds input.</summary>
	public static class EngineHost
	{
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> delayedDestroy = new List<KeyValuePair<float, Object>>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static readonly HashSet<int> mouseDown = new HashSet<int>();
		internal static Vector2? click;
		internal static string pendingLevel;

		public static readonly List<string> Logs = new List<string>();
		public static readonly List<string> Drawn = new List<string>();
		public static readonly List<Touch> Touches = new List<Touch>();
		public static Vector3 MousePosition;
		public static int ScreenWidth = 1024, ScreenHeight = 768;
		public static Action<string> SceneLoaded;
		public static SystemLanguage SystemLanguage { set { Application.systemLanguage = value; } }

		/// <summary>A new run: no objects, resources, input, prefs or time; a fresh persistentDataPath, and the one
		/// the last Reset made is removed.</summary>
		public static void Reset() { Reset(null); }

		static void Reset(string keep)
		{
			foreach (GameObject g in GameObject.all.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			GameObject.all.Clear();
			pendingDestroy.Clear(); delayedDestroy.Clear(); resources.Clear(); Logs.Clear(); Drawn.Clear();
			held.Clear(); down.Clear(); up.Clear(); mouseDown.Clear(); Touches.Clear();
			click = null; pendingLevel = null; SceneLoaded = null; MousePosition = Vector3.zero;
			ScreenWidth = 1024; ScreenHeight = 768;
			Time.time = Time.realtimeSinceStartup = 0; Time.deltaTime = 0.02f; Time.timeScale = 1; Time.frameCount = 0;
			Application.loadedLevelName = ""; Application.systemLanguage = SystemLanguage.English; Application.targetFrameRate = -1;
			GUI.skin = new GUISkin();
			if (keep == null && Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
			string dir = keep ?? Path.Combine(Path.GetTempPath(), "engine-host-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Application.persistentDataPath = dir;
		}

		/// <summary>A later start of the same install: objects go, the saved prefs and files stay.</summary>
		public static void Restart()
		{
			PlayerPrefs.SaveIfChanged();
			Reset(Application.persistentDataPath);
		}

		public static void RegisterResource(string path, Object obj) { resources[path] = obj; }
		public static void KeyDown(string key) { held.Add(key); down.Add(key); }
		public static void KeyUp(string key) { held.Remove(key); up.Add(key); }
		public static void MouseButtonDown(int button) { mouseDown.Add(button); }
		public static void Click(Vector2 screenPoint) { click = screenPoint; }

		/// <summary>One frame.</summary>
		public static void Step(float dt = 0.02f)
		{
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			Time.frameCount++;
			foreach (MonoBehaviour b in Live()) if (!b.started && b.enabled) { b.started = true; Messenger.Invoke(b, "Start"); }
			// FixedUpdate runs once a frame, and bodies move by deltaTime, not fixedDeltaTime;
			// Unity runs zero or more fixed steps a frame.
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Messenger.Invoke(b, "FixedUpdate");
			foreach (Rigidbody r in Object.FindObjectsOfType(typeof(Rigidbody)).Cast<Rigidbody>()) r.Simulate(Time.deltaTime);
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Messenger.Invoke(b, "Update");
			foreach (MonoBehaviour b in Live()) foreach (CoroutineRunner r in b.coroutines.ToList()) { r.Resume(); if (r.done) b.coroutines.Remove(r); }
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Messenger.Invoke(b, "LateUpdate");
			GUI.Reset();
			foreach (MonoBehaviour b in Live()) if (b.started && b.enabled) Messenger.Invoke(b, "OnGUI");
			click = null; down.Clear(); up.Clear(); mouseDown.Clear();
			foreach (var d in delayedDestroy.Where(d => d.Key <= Time.time + 1e-5f).ToList()) { delayedDestroy.Remove(d); pendingDestroy.Add(d.Value); }
			foreach (Object o in pendingDestroy.ToList()) DestroyNow(o);
			pendingDestroy.Clear();
			if (pendingLevel != null) LoadNow();
			// Prefs reach the file at the end of any frame that changed them; Unity writes them on
			// Save or on quit.
			PlayerPrefs.SaveIfChanged();
		}

		public static void Run(float seconds, float dt = 0.02f)
		{
			for (float t = 0; t < seconds - 1e-4f; t += dt) Step(dt);
		}

		/// <summary>The running scripts. Like Unity, a script or object destroyed this frame gets no more
		/// calls (yposition's Destroy(this) in Start stops its Update).</summary>
		static List<MonoBehaviour> Live()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all.ToList())
				if (g.activeInHierarchy && !pendingDestroy.Contains(g))
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour && !c.destroyed && c.gameObject.activeInHierarchy && !pendingDestroy.Contains(c)) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			var go = o as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) go.Deactivated();
				foreach (GameObject g in go.Hierarchy().ToList())
				{
					foreach (Component c in g.components) { Messenger.Invoke(c, "OnDestroy"); c.destroyed = true; }
					g.destroyed = true;
					GameObject.all.Remove(g);
				}
				if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
				return;
			}
			var comp = o as Component;
			if (comp != null)
			{
				if (comp is MonoBehaviour) ((MonoBehaviour)comp).StopAllCoroutines();
				if (comp is Behaviour && ((Behaviour)comp).enabled && comp.gameObject.activeInHierarchy) Messenger.Invoke(comp, "OnDisable");
				Messenger.Invoke(comp, "OnDestroy");
				comp.destroyed = true;
				comp.gameObject.components.Remove(comp);
				return;
			}
			o.destroyed = true;
		}

		static void LoadNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			Application.loadedLevelName = level;
			Debug.Log("[scene] " + level);
			var kept = GameObject.all.ToList();
			if (SceneLoaded != null) SceneLoaded(level);
			foreach (GameObject g in kept)
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) Messenger.Invoke(c, "OnLevelWasLoaded");
		}
	}

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }

	public static class Application
	{
		public static string loadedLevelName = "";
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static int targetFrameRate = -1;
		static string dataPath = "";
		public static string persistentDataPath
		{
			get { return dataPath; }
			// Unity's persistentDataPath is read-only; here setting it reloads the prefs from the
			// new folder, dropping any not yet saved.
			set { dataPath = value; PlayerPrefs.Load(); }
		}
		/// <summary>Loads the scene at the end of this frame.</summary>
		public static void LoadLevel(string name) { EngineHost.pendingLevel = name; }
	}

	/// <summary>Saved preferences, kept in a file under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load()
		{
			values.Clear();
			if (Application.persistentDataPath == "" || !File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Uri.UnescapeDataString(p[0]), v = Uri.UnescapeDataString(p[2]);
				values[key] = p[1] == "i" ? int.Parse(v) : p[1] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
			}
		}
		public static void Save()
		{
			if (Application.persistentDataPath == "") return;
			File.WriteAllLines(FilePath, values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
		static T Get<T>(string key, T fallback) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : fallback; }
		static bool changed;
		static void Set(string key, object v) { values[key] = v; changed = true; }
		internal static void SaveIfChanged() { if (changed) Save(); changed = false; }

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int fallback) { return Get(key, fallback); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static float GetFloat(string key, float fallback) { return Get(key, fallback); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string fallback) { return Get(key, fallback); }
		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetFloat(string key, float v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); changed = true; }
		public static void DeleteAll() { values.Clear(); changed = true; }
	}

	public static class Resources
	{
		/// <summary>What the host registered under that path, else null.</summary>
		public static Object Load(string path)
		{
			Object o;
			return EngineHost.resources.TryGetValue(path, out o) ? o : null;
		}
		/// <summary>A texture or a sound that was not registered is a blank placeholder with that name.</summary>
		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			if (o != null) return type.IsInstanceOfType(o) ? o : null;
			// Unity gives null for a path with nothing there; this stub makes a 1 by 1 placeholder
			// texture or an empty clip instead.
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = path };
			if (type == typeof(AudioClip)) return new AudioClip { name = path };
			return null;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}

	public static class Time
	{
		public static float deltaTime = 0.02f, time, realtimeSinceStartup, timeScale = 1, fixedDeltaTime = 0.02f;
		public static int frameCount;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool GetKey(string name) { return EngineHost.held.Contains(name); }
		public static bool GetKeyDown(string name) { return EngineHost.down.Contains(name); }
		public static bool GetKeyUp(string name) { return EngineHost.up.Contains(name); }
		public static bool GetMouseButtonDown(int button) { return EngineHost.mouseDown.Contains(button); }
		public static Vector3 mousePosition { get { return EngineHost.MousePosition; } }
		public static int touchCount { get { return EngineHost.Touches.Count; } }
		public static Touch[] touches { get { return EngineHost.Touches.ToArray(); } }
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.ScreenWidth; } }
		public static int height { get { return EngineHost.ScreenHeight; } }
	}

	public static class Debug
	{
		static void Write(string kind, object message)
		{
			string text = kind + Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture);
			EngineHost.Logs.Add(text);
			Console.WriteLine(text);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
	}
}
