// Stand-in for the Unity engine: the vector and value types that the game's scripts use.
namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0f) { }
		public static Vector3 right { get { return new Vector3 (1f, 0f, 0f); } }
		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }
		public static Vector3 down { get { return new Vector3 (0f, -1f, 0f); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
	}

	// Holds Euler angles only: nothing here turns a vector
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3 (x, y, z) }; }
		public static Quaternion identity { get { return Euler (0f, 0f, 0f); } }
	}

	public struct Bounds {
		public Vector3 size;
	}

	// Only handed to ReadPixels, which reads a blank screen
	public struct Rect {
		public Rect (float x, float y, float width, float height) { }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		// The maximum is excluded
		public static int Range (int min, int max) { return random.Next (min, max); }
	}
}
