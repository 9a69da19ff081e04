// Stand-in for the Unity engine, not Unity's code: values, GUI, WWW and the plain services.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Screen {
		public static int width => 480;
		public static int height => 800;
	}

	public class GUIStyle { }

	public static class GUI {
		internal static string typed;

		/// <summary>Gives the text the host typed, cut to the maximum length, else the text it was
		/// given.</summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) {
			if (typed == null) return text;
			text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			return text;
		}
	}

	public static class Mathf {
		public static int Min(params int[] values) => System.Linq.Enumerable.Min(values);
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	/// <summary>A real HTTP GET in the background.</summary>
	public class WWW {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		public string url, text = "", error;
		public Texture texture = new Texture();

		public WWW(string url) {
			this.url = url;
			task = Task.Run(async () => {
				try {
					var response = await client.GetAsync(url);
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e) {
					error = e.Message;
				}
			});
		}

		internal void Wait() { task.Wait(); }

		public static string EscapeURL(string s) => Uri.EscapeDataString(s);
	}

	/// <summary>The Android activity stand-in for ads, Facebook, billing and the store: it prints
	/// each call and answers a purchase.</summary>
	public class AndroidJavaObject : IDisposable {
		/// <summary>The store's answer: unpaid (Greska) unless a test's own call sets it.</summary>
		public static bool paid;

		public void Call(string methodName, params object[] args) {
			Console.WriteLine("activity: " + methodName + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : ""));
			if (methodName == "KlikNaKupi") Engine.SendMessage("Kupi", paid ? "Kupljeno" : "Greska", "");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) { }

		/// <summary>Only "currentActivity" of com.unity3d.player.UnityPlayer: the activity.</summary>
		public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject();
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ISocialPlatform { }
}
