// A stand-in for the Unity engine: the vectors, turns about z, Mathf and Color that the scripts use.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		// Degrees between two directions.
		public static float Angle(Vector3 a, Vector3 b) {
			float length = a.magnitude * b.magnitude;
			if (length == 0)
				return 0;
			float cos = (a.x * b.x + a.y * b.y + a.z * b.z) / length;
			return (float)Math.Acos(Math.Clamp(cos, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public override string ToString() {
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	// A turn about z, in degrees counterclockwise: all that a 2D game needs.
	public struct Quaternion {
		internal float angle;

		internal Quaternion(float angle) {
			this.angle = angle;
		}

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			double a = q.angle / Mathf.Rad2Deg;
			return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
		}
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Atan(float f) { return (float)Math.Atan(f); }
	}

	// Gizmos and Debug only print a colour, so a colour is its name.
	public struct Color {
		string name;

		Color(string name) {
			this.name = name;
		}

		public static Color white { get { return new Color("white"); } }
		public static Color red { get { return new Color("red"); } }
		public static Color blue { get { return new Color("blue"); } }
		public static Color cyan { get { return new Color("cyan"); } }
		public static Color yellow { get { return new Color("yellow"); } }

		public override string ToString() { return name; }
	}
}
