// Stand-in for the Unity engine, not Unity itself: vectors, rotations and the GUI's plain values.
using System;
using System.Globalization;
using N = System.Numerics;

namespace UnityEngine {

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public Vector3(float x, float y) : this(x, y, 0f) { }

	public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
	public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
	public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
	internal static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }

	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { return magnitude > 1e-5f ? this / magnitude : zero; } }
	/// <summary>
	/// Any index other than 0 or 1 gives z here, whereas Unity throws for an index outside 0 to 2;
	/// the indexer is also internal here but public in Unity.
	/// </summary>
	internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

	public static float Distance(Vector3 a, Vector3 b) {
		return (a - b).magnitude;
	}

	/// <summary>
	/// Unity's Vector3.Cross, like Vector3.right above, is public, but here only code inside the
	/// stub can call it.
	/// </summary>
	internal static Vector3 Cross(Vector3 a, Vector3 b) {
		return From(N.Vector3.Cross(a.numerics, b.numerics));
	}

	internal N.Vector3 numerics { get { return new N.Vector3(x, y, z); } }

	internal static Vector3 From(N.Vector3 v) {
		return new Vector3(v.X, v.Y, v.Z);
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

	public override string ToString() {
		return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion(float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

	N.Quaternion numerics { get { return new N.Quaternion(x, y, z, w); } }

	static Quaternion From(N.Quaternion q) {
		return new Quaternion(q.X, q.Y, q.Z, q.W);
	}

	// Degrees about z, then x, then y
	internal static Quaternion Euler(Vector3 e) {
		const float radians = (float)Math.PI / 180f;
		return From(N.Quaternion.CreateFromYawPitchRoll(e.y * radians, e.x * radians, e.z * radians));
	}

	public Vector3 eulerAngles {
		get {
			Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * Vector3.right;
			return new Vector3(Degrees(Math.Asin(Math.Clamp(-f.y, -1f, 1f))), Degrees(Math.Atan2(f.x, f.z)), Degrees(Math.Atan2(r.y, u.y)));
		}
		set { this = Euler(value); }
	}

	static float Degrees(double radians) {
		return (float)((radians * 180.0 / Math.PI + 360.0) % 360.0);
	}

	// Turns forward to z and upwards as near to y as it goes
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
		Vector3 z = forward.normalized;
		if (z.magnitude == 0f) return identity;
		Vector3 x = Vector3.Cross(upwards, z).normalized;
		if (x.magnitude == 0f) x = Vector3.right;
		Vector3 y = Vector3.Cross(z, x);
		return From(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.x, x.y, x.z, 0f, y.x, y.y, y.z, 0f, z.x, z.y, z.z, 0f, 0f, 0f, 0f, 1f)));
	}

	public static Quaternion LookRotation(Vector3 forward) {
		return LookRotation(forward, Vector3.up);
	}

	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		return From(N.Quaternion.Lerp(a.numerics, b.numerics, Math.Clamp(t, 0f, 1f)));
	}

	internal static Quaternion Inverse(Quaternion rotation) {
		return From(N.Quaternion.Inverse(rotation.numerics));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return From(a.numerics * b.numerics);
	}

	public static Vector3 operator *(Quaternion rotation, Vector3 point) {
		return Vector3.From(N.Vector3.Transform(point.numerics, rotation.numerics));
	}
}

public struct Rect {
	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color red { get { return new Color(1f, 0f, 0f, 1f); } }
}

public class Texture : Object { }

public class Texture2D : Texture {
	Color[] pixels;
	int width;

	public Texture2D(int width, int height) {
		this.width = width;
		pixels = new Color[width * height];
	}

	public void SetPixel(int x, int y, Color color) {
		// Unity clamps or repeats coordinates outside the texture according to its wrap mode, but
		// here the flat array is indexed directly: an x past the width writes into the next row,
		// and a point past the end throws.
		pixels[y * width + x] = color;
	}

	// Unity sends the pixels to the graphics card here; nothing is drawn in the stand-in
	public void Apply() { }
}

}
