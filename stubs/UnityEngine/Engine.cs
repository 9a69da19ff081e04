// Stand-in for the Unity engine, not Unity's code: the scene, the frame loop and the host's calls,
// with the engine's static services (Application, Time, Input, Physics, PlayerPrefs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>The host's side: it registers the levels' builders, runs frames and passes taps,
	/// keys and messages in.</summary>
	public static class Engine {
		public const double step = 0.05;
		public static bool quit;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static int frame;
		internal static double time, levelStart;
		internal static int load = -1;
		static Action[] levels;
		static readonly Queue<string[]> messages = new Queue<string[]>();

		/// <summary>Registers the builders of the levels and loads level 0.</summary>
		public static void Start(params Action[] builders) {
			levels = builders;
			quit = AndroidJavaObject.paid = false;
			messages.Clear();
			Time.timeScale = 1;
			GUI.typed = null;
			Load(0);
		}

		static void Load(int level) {
			scene.Clear();
			load = -1;
			Application.loadedLevel = level;
			levelStart = time;
			levels[level]();
		}

		/// <summary>Takes a prefab and its children out of the scene.</summary>
		public static void KeepOut(GameObject prefab) {
			scene.Remove(prefab);
			foreach (Transform child in prefab.transform) KeepOut(child.gameObject);
		}

		public static IEnumerable<GameObject> ActiveObjects => scene.Where(g => g.activeInHierarchy).ToList();

		public static void Tap(float x, float y) {
			Input.tap = true;
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void Escape() { Input.escape = true; }

		public static void Type(string text) { GUI.typed = text; }

		/// <summary>The app goes to the background.</summary>
		public static void Pause() {
			foreach (var b in Behaviours(true)) Call(b, "OnApplicationPause");
		}

		/// <summary>A message from the Android side, delivered at the start of the next frame.</summary>
		public static void SendMessage(string objectName, string method, string text) {
			messages.Enqueue(new[] { objectName, method, text });
		}

		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static void Run(double seconds) {
			for (int n = (int)Math.Round(seconds / step); n > 0 && !quit; n--) Frame();
		}

		static List<MonoBehaviour> Behaviours(bool active) {
			return scene.Where(g => !active || g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Frame() {
			frame++;
			time += step * Time.timeScale;
			while (messages.Count > 0) {
				var m = messages.Dequeue();
				var target = GameObject.Find(m[0]);
				if (target == null) Console.WriteLine("no active object " + m[0]);
				else target.SendMessage(m[1], m[2]);
			}
			var live = Behaviours(true);
			foreach (var b in live) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (var b in live) if (b.gameObject.activeInHierarchy && b.gameObject.components.Contains(b)) Call(b, "Update");
			foreach (var b in Behaviours(false)) b.Step();
			foreach (var b in Behaviours(true)) Call(b, "OnGUI");
			Input.tap = Input.escape = false;
			if (load >= 0) Load(load);
		}

		/// <summary>Calls a method by name, private too, with the value where it takes one; an
		/// exception is printed and the frame goes on.</summary>
		internal static void Call(object target, string method, object value = null) {
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) Try(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }));
		}

		internal static void Try(Action action) {
			try {
				action();
			}
			catch (Exception e) {
				Console.WriteLine("Exception: " + (e is TargetInvocationException ? e.InnerException : e));
			}
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.load = index; }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => (float)Engine.step * timeScale;
		public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static bool tap, escape;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) => button == 0 && tap;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	/// <summary>Screen units are world units: a ray goes straight into the screen.</summary>
	public class Camera {
		public static Camera main = new Camera();
		public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
	}

	public static class Physics {
		/// <summary>Hits the active object with an enabled collider whose centre lies within 0.5 of
		/// the ray in x and in y, the nearest one.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float best = float.MaxValue;
			foreach (var g in Engine.scene) {
				var c = g.collider;
				var p = g.transform.position;
				float dx = Math.Abs(p.x - ray.origin.x), dy = Math.Abs(p.y - ray.origin.y);
				if (c == null || !c.enabled || !g.activeInHierarchy || dx > 0.5f || dy > 0.5f || dx * dx + dy * dy >= best) continue;
				best = dx * dx + dy * dy;
				hit.transform = g.transform;
			}
			return hit.transform != null;
		}
	}

	/// <summary>Kept in a file (env PLAYERPREFS, else playerprefs.txt), written after every change.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values;

		static string Path => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (File.Exists(Path)) {
						foreach (var line in File.ReadAllLines(Path)) {
							var p = line.Split('\t', 3);
							values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
						}
					}
				}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll() {
			Values.Clear();
			Save();
		}

		static void Set(string key, object value) {
			Values[key] = value;
			Save();
		}

		static void Save() {
			File.WriteAllLines(Path, values.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
		}
	}
}
