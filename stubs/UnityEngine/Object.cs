// A stand-in for the Unity engine: objects, their components and 2D transforms through their parents.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// Takes effect at the end of the frame.
		public static void Destroy(Object o) {
			Engine.doomed.Add(o);
		}

		internal virtual void Remove() {
			destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component {
			List<T> found = new List<T>();
			foreach (GameObject o in Engine.objects)
				if (o.activeInHierarchy)
					found.AddRange(o.components.OfType<T>());
			return found.ToArray();
		}

		// False once destroyed.
		public static implicit operator bool(Object o) {
			return (object)o != null && !o.destroyed;
		}

		public override string ToString() {
			return name;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Unlike Unity, which calls OnEnable or OnDisable on the behaviours when the flag changes,
		/// this stub only sets the flag.
		/// </summary>
		public void SetActive(bool value) {
			active = value;
		}

		// Active objects only; a name with '/' is a path from a root object.
		public static GameObject Find(string name) {
			string[] path = name.Split('/', 2);
			foreach (GameObject o in Engine.objects) {
				if (!o.activeInHierarchy || o.name != path[0] || (path.Length > 1 && o.transform.parent != null))
					continue;
				Transform found = path.Length > 1 ? o.transform.FindChild(path[1]) : o.transform;
				if (found && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		/// <summary>
		/// Unity calls Awake and OnEnable on a new behaviour at once; this stub only adds the
		/// component, and its first message is Start in the next frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// With its components and children.
		internal override void Remove() {
			base.Remove();
			Engine.objects.Remove(this);
			foreach (Component c in components)
				c.destroyed = true;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Remove();
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;
	}

	// Local position, angle about z and scale; the world values go through the parents.
	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		float angle;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 localEulerAngles {
			get { return new Vector3(0, 0, angle); }
			set { angle = value.z; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation { get { return new Quaternion(angle + (parent == null ? 0 : parent.rotation.angle)); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		Vector3 TransformPoint(Vector3 p) {
			Vector3 scaled = new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return position + rotation * scaled;
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = new Quaternion(-rotation.angle) * (p - position);
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		public Transform FindChild(string path) {
			Transform t = this;
			foreach (string name in path.Split('/'))
				t = t?.children.Find(c => c.gameObject.name == name);
			return t;
		}

		public void Translate(float x, float y, float z) {
			position = position + rotation * new Vector3(x, y, z);
		}

		/// <summary>
		/// Unity turns about all three axes; this stub keeps only the z part and ignores x and y.
		/// </summary>
		public void Rotate(Vector3 eulerAngles) {
			angle += eulerAngles.z;
		}

		public IEnumerator GetEnumerator() {
			return children.GetEnumerator();
		}
	}
}
