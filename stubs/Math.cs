// Stand-in for the Unity engine: its value types and math helpers, only the members that the game
// calls, with Unity's meaning.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public Vector2 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return a * d; }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		// Approximate, as in Unity.
		public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// <summary>
	/// Only Euler exists, and it just keeps the angles; unlike Unity, nothing here rotates a vector
	/// or combines rotations.
	/// </summary>
	public struct Quaternion {
		private Vector3 euler;

		public static Quaternion Euler(Vector3 euler) { return new Quaternion { euler = euler }; }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public override string ToString() { return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector2 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return string.Format("(x:{0}, y:{1}, width:{2}, height:{3})", x, y, width, height); }
	}

	/// <summary>
	/// Unity's order: left, right, bottom, top, near, far; distance is minus the inward normal dotted
	/// with a point on the plane.
	/// </summary>
	public struct Plane {
		/// <summary>
		/// Only the distance is kept; Unity's Plane also carries its normal.
		/// </summary>
		public float distance;
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random {
		internal static System.Random generator = new System.Random();

		public static int Range(int min, int max) { return generator.Next(min, max); }
		/// <summary>
		/// NextDouble stays below 1, so this never returns max; Unity's float Range can.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}
}
