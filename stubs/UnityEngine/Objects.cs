// Stand-in for the Unity engine, not Unity's code: objects, components, transforms, behaviours and
// their coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Copies an object with its children and components; behaviours come fresh, not
		/// started.</summary>
		public static Object Instantiate(Object original) {
			var o = (GameObject)original;
			return Copy(o, null, o.name + "(Clone)");
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = (GameObject)Instantiate(original);
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent, string name) {
			var copy = new GameObject(name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			foreach (var c in original.components.Skip(1)) copy.Add(c.Copy());
			foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform, child.gameObject.name);
			return copy;
		}

		public static void Destroy(Object o) {
			if (o is Component c) c.gameObject.components.Remove(c);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";

		/// <summary>A new object is in the scene until the host keeps it out as a prefab.</summary>
		public GameObject(string name) {
			this.name = name;
			Add(new Transform());
			Engine.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public Animation animation => GetComponent<Animation>();

		public void SetActive(bool value) { active = value; }

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		/// <summary>Calls that method, private too, on each of the object's behaviours.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Collider collider => gameObject.collider;
		public Renderer renderer => gameObject.renderer;
		public Animation animation => gameObject.animation;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	/// <summary>No rotation or scale: the position is the parent's plus the local one.</summary>
	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>Setting it keeps the world position.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				var world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class MonoBehaviour : Component {
		internal bool started;
		List<object[]> routines = new List<object[]>();

		internal override Component Copy() {
			var b = (MonoBehaviour)base.Copy();
			b.started = false;
			b.routines = new List<object[]>();
			return b;
		}

		/// <summary>Runs to the first yield at once.</summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.Try(() => {
				if (routine.MoveNext()) routines.Add(new object[] { routine, routine.Current, Engine.frame });
			});
		}

		public void StartCoroutine(string methodName) {
			var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		/// <summary>Resumes the coroutines whose wait is over: null a frame, WaitForSeconds scaled
		/// seconds, a WWW until it is done. An inactive object's coroutines stop.</summary>
		internal void Step() {
			if (!gameObject.activeInHierarchy) {
				routines.Clear();
				return;
			}
			foreach (var r in routines.ToList()) {
				if ((int)r[2] == Engine.frame || r[1] is WaitForSeconds w && Engine.time < w.until) continue;
				(r[1] as WWW)?.Wait();
				routines.Remove(r);
				StartCoroutine((IEnumerator)r[0]);
			}
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class WaitForSeconds {
		internal readonly double until;
		public WaitForSeconds(float seconds) { until = Engine.time + seconds; }
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Animation : Component {
		public void Play(string animation) { Debug.Log("animation: " + animation); }
	}

	public class Texture : Object { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class Mesh : Object {
		public Vector2[] uv;
	}

	/// <summary>Each filter has a mesh of its own.</summary>
	public class MeshFilter : Component {
		public Mesh mesh = new Mesh();

		internal override Component Copy() {
			var f = (MeshFilter)base.Copy();
			f.mesh = new Mesh();
			return f;
		}
	}
}
