// A stand-in for the Unity engine: circle colliders, their contacts, rays, lines and an orthographic camera.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// A circle about its object's position.
	public class Collider2D : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Vector2 point;

		public Transform transform { get { return collider ? collider.transform : null; } }
	}

	public static class Physics2D {
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static Collider2D[] Colliders() {
			return Object.FindObjectsOfType<Collider2D>();
		}

		// The nearest collider that the unbounded ray meets; a ray that starts inside one meets it at once.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			RaycastHit2D hit = new RaycastHit2D();
			float length = ((Vector3)direction).magnitude;
			float dx = direction.x / length, dy = direction.y / length, nearest = float.MaxValue;
			foreach (Collider2D c in Colliders()) {
				Vector3 centre = c.transform.position;
				float mx = origin.x - centre.x, my = origin.y - centre.y;
				float b = mx * dx + my * dy;
				float disc = b * b - (mx * mx + my * my - c.radius * c.radius);
				if (disc < 0 || -b + Math.Sqrt(disc) < 0)
					continue;
				float t = Math.Max(0, -b - (float)Math.Sqrt(disc));
				if (t < nearest) {
					nearest = t;
					hit.collider = c;
					hit.point = new Vector2(origin.x + dx * t, origin.y + dy * t);
				}
			}
			return hit;
		}

		// Sends the enter message to both objects of each pair that begins to overlap.
		internal static void Step() {
			Collider2D[] all = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++) {
					Collider2D a = all[i], b = all[j];
					if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					if (a.isTrigger || b.isTrigger) {
						Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
						Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
					} else {
						Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			touching = now;
		}
	}

	public class LineRenderer : Component {
		Vector3[] points = new Vector3[2];

		public void SetPosition(int index, Vector3 position) {
			points[index] = position;
		}

		public Vector3 GetPosition(int index) {
			return points[index];
		}
	}

	// Orthographic, 10 units tall, over a screen of 800 by 600 pixels, centred on its position.
	public class Camera : Component {
		public float nearClipPlane = 0.3f;

		public Vector3 ScreenToWorldPoint(Vector3 screen) {
			return transform.position + new Vector3((screen.x - 400) / 60, (screen.y - 300) / 60, screen.z);
		}
	}
}
