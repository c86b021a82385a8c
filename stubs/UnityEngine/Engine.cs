// A stand-in for the Unity engine: the frame, scenes, input, time, and Gizmos and Debug as printed lines.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	// The host's side: runs a frame, or the editor's gizmos.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> doomed = new List<Object>();

		// A click on the whole screen: OnMouseDown in the next frame.
		public static bool click;

		public static void Frame() {
			Send(null, "Start");
			if (click) {
				click = false;
				Send(null, "OnMouseDown");
			}
			Send(null, "FixedUpdate");
			Physics2D.Step();
			Send(null, "Update");

			foreach (Object o in doomed.ToArray())
				o.Remove();
			doomed.Clear();
			string level = Application.levelToLoad;
			if (level != null) {
				foreach (GameObject o in objects.ToArray())
					o.Remove();
				Application.levelToLoad = null;
				Application.loadedLevelName = level;
				Application.scenes[level]();
			}
		}

		public static void DrawGizmos() {
			Send(null, "OnDrawGizmos");
		}

		// Calls a script's own message on the active behaviours of one object, or of all; an exception is
		// printed as one line and the game goes on.
		internal static void Send(GameObject only, string message, params object[] args) {
			foreach (GameObject o in only == null ? objects.ToArray() : new[] { only })
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToArray()) {
					if (!o.activeInHierarchy)
						continue;
					if (message == "Start") {
						if (b.started)
							continue;
						b.started = true;
					} else if (!b.started && message != "OnDrawGizmos")
						continue;
					MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (method == null)
						continue;
					// Each behaviour's gizmos start in white, as in the editor.
					Gizmos.color = Color.white;
					try {
						method.Invoke(b, args);
					} catch (TargetInvocationException e) {
						Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + b.GetType().Name + "." + message + ")");
					}
				}
		}
	}

	public static class Application {
		// The host registers each scene's builder under its name.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loadedLevelName { get; internal set; }
		internal static string levelToLoad;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) {
			levelToLoad = name;
		}
	}

	// What the host set for this frame.
	public static class Input {
		public static HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;

		public static bool anyKeyDown { get { return keysDown.Count > 0; } }

		public static bool GetKeyUp(string key) {
			return keysUp.Contains(key);
		}

		public static float GetAxis(string name) {
			return axes.GetValueOrDefault(name);
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Gizmos {
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) {
			Console.WriteLine("Gizmos.DrawLine " + from + " " + to + " " + color);
		}

		public static void DrawWireSphere(Vector3 center, float radius) {
			Console.WriteLine("Gizmos.DrawWireSphere " + center + " " + radius + " " + color);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {
			Console.WriteLine("Debug.DrawRay " + start + " " + dir + " " + color);
		}
	}
}
