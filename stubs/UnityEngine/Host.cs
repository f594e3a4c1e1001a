// Stand-in for the Unity engine's player loop, time, input, application and resources (UnityEngine); not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Host {
		public static float frameStep = 1f / 30f;
		public static bool pointerOverUI;
		public static string persistentDataPath = NewTemp();
		public static string openedURL;
		public static bool quitRequested;
		public static event Action OnReset;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<(Object, float)> destroys = new List<(Object, float)>();
		static List<Action> posted = new List<Action>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static Touch[] nextTouches;
		internal static HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
		static Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static string NewTemp () { return Directory.CreateTempSubdirectory("unity-data-").FullName; }

		public static void Reset () {
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.comps) c.destroyed = true; }
			objects.Clear(); routines.Clear(); destroys.Clear(); posted.Clear(); scenes.Clear(); assets.Clear();
			nextTouches = null; nextKeys.Clear(); Input.Clear();
			pointerOverUI = false; openedURL = null; quitRequested = false; frameStep = 1f / 30f;
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f; Time.frameCount = 0; Time.timeScale = 1f;
			Application.loadedLevelName = "";
			Random.rng = new System.Random(1);
			persistentDataPath = NewTemp();
			OnReset?.Invoke();
		}

		public static void Frame () {
			Time.frameCount++;
			Time.unscaledDeltaTime = frameStep;
			Time.deltaTime = frameStep * Time.timeScale;
			Action[] acts = posted.ToArray();
			posted.Clear();
			foreach (Action a in acts) a();
			Input.Update();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.live && !b.destroyed) {
					b.started = true;
					if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
				}
			foreach (MonoBehaviour b in Behaviours()) if (b.started && b.live && !b.destroyed) Call(b, "Update");
			foreach (Coroutine c in routines.ToArray()) if (!c.done && !(c.wait is WaitForEndOfFrame) && Ready(c)) Step(c);
			Physics.Move();
			foreach (Coroutine c in routines.ToArray()) if (!c.done && c.wait is WaitForEndOfFrame) Step(c);
			for (int i = 0; i < destroys.Count; )
				if (destroys[i].Item2 <= Time.time) { Object o = destroys[i].Item1; destroys.RemoveAt(i); DestroyNow(o); } else i++;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += frameStep;
		}

		public static void Run (float seconds) { for (float t = 0; t < seconds - 1e-5f; t += frameStep) Frame(); }
		public static void NextFrame (Action a) { posted.Add(a); }
		public static void RegisterScene (string name, Action build) { scenes[name] = build; }
		public static void RegisterAsset (string path, Object asset) {
			assets[path] = asset;
			if (asset is GameObject g && !g.asset) {
				bool was = g.activeInHierarchy;
				g.transform.SetParent(null);
				g.asset = true;
				if (was) Sleep(g);
			}
		}
		public static void SetTouches (params Touch[] touches) { nextTouches = touches ?? new Touch[0]; }
		public static void PressKey (KeyCode key) { nextKeys.Add(key); }

		internal static GameObject[] Live () { return objects.Where(g => !g.destroyed).ToArray(); }
		static MonoBehaviour[] Behaviours () { return objects.ToArray().SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>().ToArray(); }

		internal static AsyncOperation LoadScene (string name) {
			AsyncOperation op = new AsyncOperation();
			scenes.TryGetValue(name, out Action build);
			NextFrame(() => { op.progress = 0.5f; NextFrame(() => {
				foreach (GameObject g in Live()) if (g.transform.parent == null && !g.kept && !g.asset) DestroyNow(g);
				Application.loadedLevelName = name;
				build?.Invoke();
				op.progress = 1f; op.isDone = true;
			}); });
			return op;
		}

		static MethodInfo Find (Type t, string name, int argc) {
			if (!cache.TryGetValue((t, name, argc), out MethodInfo m)) {
				for (Type x = t; x != null && m == null; x = x.BaseType) m = x.GetMethods(All).FirstOrDefault(i => i.Name == name && i.GetParameters().Length == argc);
				cache[(t, name, argc)] = m;
			}
			return m;
		}
		internal static object Call (Component b, string name) {
			return Find(b.GetType(), name, 0)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
		internal static bool Send (GameObject g, string name, object value) {
			bool any = false;
			foreach (MonoBehaviour b in g.comps.OfType<MonoBehaviour>().ToArray()) {
				MethodInfo m = Find(b.GetType(), name, 1) ?? Find(b.GetType(), name, 0);
				if (m == null) continue;
				any = true;
				m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { value } : null, null);
			}
			return any;
		}

		internal static void Wake (GameObject g) {
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.comps.ToArray()) if (c is Behaviour b) WakeOne(b);
			foreach (Transform t in g.transform.children.ToArray()) Wake(t.gameObject);
		}
		internal static void WakeOne (Behaviour b) {
			if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
			if (b.on && !b.live && !b.destroyed && b.gameObject.activeInHierarchy) { b.live = true; Call(b, "OnEnable"); }
		}
		internal static void Sleep (GameObject g) {
			foreach (Component c in g.comps.ToArray()) {
				if (c is Behaviour b && b.live) { b.live = false; Call(b, "OnDisable"); }
				StopOwned(c);
			}
			foreach (Transform t in g.transform.children.ToArray()) Sleep(t.gameObject);
		}
		static void StopOwned (Component c) { foreach (Coroutine r in routines.Where(r => r.owner == c).ToArray()) Stop(r); }

		internal static void DestroyNow (Object o) {
			if (o == null) return;
			if (o is GameObject g) {
				if (g.activeInHierarchy) Sleep(g);
				GameObject[] tree = g.Tree().ToArray();
				foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
				foreach (GameObject x in tree) { foreach (Component c in x.comps) { c.destroyed = true; StopOwned(c); } x.destroyed = true; objects.Remove(x); }
				g.transform.Detach();
			} else if (o is Transform) {
				Debug.LogWarning("Cannot destroy Transform component");
			} else if (o is Component c) {
				if (c is Behaviour b) {
					if (b.live) { b.live = false; Call(b, "OnDisable"); }
					if (b.awoken) Call(b, "OnDestroy");
				}
				StopOwned(c);
				c.gameObject.comps.Remove(c);
				c.destroyed = true;
			} else o.destroyed = true;
		}

		internal static void Step (Coroutine c) {
			if (!c.it.MoveNext()) { Stop(c); return; }
			object w = c.it.Current;
			if (w is IEnumerator e) w = c.owner.StartCoroutine(e);
			c.wait = w;
			c.frame = Time.frameCount;
			if (w is WaitForSeconds s) c.until = Time.time + s.seconds;
		}
		internal static void Stop (Coroutine c) { c.done = true; routines.Remove(c); }
		static bool Ready (Coroutine c) {
			if (c.frame >= Time.frameCount) return false;
			switch (c.wait) {
				case WaitForSeconds _: return Time.time >= c.until - 1e-5f;
				case Coroutine n: return n.done;
				case AsyncOperation a: return a.isDone;
				case WWW w: return w.isDone;
				default: return true;
			}
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>
		/// realtimeSinceStartup advances by frameStep on each Host.Frame rather than with the wall
		/// clock as in Unity, so it stands still while no frames run.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Random {
		/// <summary>
		/// The generator starts from seed 1 and Host.Reset reseeds it to 1, so every run gives the
		/// same sequence, unlike Unity.
		/// </summary>
		internal static System.Random rng = new System.Random(1);
		public static float value { get { return (float)rng.NextDouble(); } }
		public static float Range (float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range (int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogWarning (object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application {
		/// <summary>
		/// Platform is fixed to Android and isEditor to false, whatever machine runs the code.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Each Host.Reset points this at a new temporary directory, so saved files do not survive
		/// a reset.
		/// </summary>
		public static string persistentDataPath { get { return Host.persistentDataPath; } }
		public static AsyncOperation LoadLevelAsync (string levelName) { return Host.LoadScene(levelName); }
		/// <summary>
		/// OpenURL only records the URL and Quit only sets a flag; neither opens a browser nor ends
		/// the process as Unity does.
		/// </summary>
		public static void OpenURL (string url) { Host.openedURL = url; }
		public static void Quit () { Host.quitRequested = true; }
	}

	public static class Screen {
		/// <summary>
		/// Screen size and dpi are fixed values, not read from any display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320f; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, Menu = 319 }

	public struct Touch {
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input {
		static Touch[] current = new Touch[0];
		static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static void Clear () { current = new Touch[0]; down.Clear(); }
		internal static void Update () {
			if (Host.nextTouches != null) { current = Host.nextTouches; Host.nextTouches = null; }
			down = new HashSet<KeyCode>(Host.nextKeys);
			Host.nextKeys.Clear();
		}
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch (int index) { return current[index]; }
		public static Vector3 mousePosition { get { return current.Length > 0 ? (Vector3)current[0].position : Vector3.zero; } }
		public static bool GetMouseButton (int button) { return button == 0 && current.Length > 0; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp (int button) {
			return button == 0 && current.Length > 0 && (current[0].phase == TouchPhase.Ended || current[0].phase == TouchPhase.Canceled);
		}
		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}
	public sealed class ResourceRequest : AsyncOperation {
		public Object asset { get; internal set; }
	}

	public static class Resources {
		public static T Load<T> (string path) where T : Object { return Load(path, typeof(T)) as T; }
		/// <summary>
		/// Registered assets come first; otherwise only a TextAsset request falls back to a .xml,
		/// .csv or .txt file, tried in that order, under a Resources folder beside the running
		/// program, whereas Unity reads assets packed into the build.
		/// </summary>
		public static Object Load (string path, Type type) {
			if (Host.assets.TryGetValue(path, out Object a)) return type.IsInstanceOfType(a) ? a : null;
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			foreach (string ext in new[] { ".xml", ".csv", ".txt" }) {
				string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
			}
			return null;
		}
		public static ResourceRequest LoadAsync<T> (string path) where T : Object { return LoadAsync(path, typeof(T)); }
		public static ResourceRequest LoadAsync (string path, Type type) {
			ResourceRequest r = new ResourceRequest();
			Host.NextFrame(() => { r.asset = Load(path, type); r.progress = 1f; r.isDone = true; });
			return r;
		}
		public static AsyncOperation UnloadUnusedAssets () {
			AsyncOperation op = new AsyncOperation();
			Host.NextFrame(() => { op.progress = 1f; op.isDone = true; });
			return op;
		}
	}

	public class WWW : IDisposable {
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		Texture2D tex;
		public Texture2D texture { get { return tex ?? (tex = new Texture2D(8, 8)); } }
		public WWW (string url) {
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			Host.NextFrame(() => {
				if (File.Exists(path)) {
					bytes = File.ReadAllBytes(path);
					// The texture size comes from the big-endian ints at bytes 16 and 20, where a
					// PNG file stores width and height; unlike Unity, no pixels are decoded.
					if (bytes.Length >= 24) tex = new Texture2D(BE(bytes, 16), BE(bytes, 20));
				} else error = "Couldn't open " + url;
				isDone = true;
			});
		}
		public void Dispose () { bytes = null; }
		static int BE (byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	}
}
