// Stands in for the Unity engine: vectors, rotations and the other maths types. Left-handed, Y up,
// Z forward; Euler angles apply Z, then X, then Y.
using System;
using N = System.Numerics;

namespace UnityEngine {

public struct Vector3 {

	public float x, y, z;

	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	// Equal within a tiny tolerance, as in the engine.
	public static bool operator ==(Vector3 a, Vector3 b) { Vector3 d = a - b; return d.x * d.x + d.y * d.y + d.z * d.z < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
	public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }

	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }

	public static float Angle(Vector3 from, Vector3 to)
	{
		return (float)(Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1, 1)) * Mathf.Rad2Deg);
	}

	public static implicit operator N.Vector3(Vector3 v) { return new N.Vector3(v.x, v.y, v.z); }
	public static implicit operator Vector3(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
}

public struct Quaternion {

	internal N.Quaternion q;

	Quaternion(N.Quaternion q) { this.q = q; }

	public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

	public static Quaternion Euler(Vector3 euler)
	{
		return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(euler.y * Mathf.Deg2Rad, euler.x * Mathf.Deg2Rad, euler.z * Mathf.Deg2Rad));
	}

	public Vector3 eulerAngles
	{
		get
		{
			Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * new Vector3(1, 0, 0);
			if (Math.Abs(f.y) > 0.99999f)
			{
				return Wrap(new Vector3(f.y < 0 ? 90 : -90, (float)Math.Atan2(-r.z, r.x) * Mathf.Rad2Deg, 0));
			}
			return Wrap(new Vector3((float)Math.Asin(-f.y), (float)Math.Atan2(f.x, f.z), (float)Math.Atan2(r.y, u.y)) * Mathf.Rad2Deg);
		}
	}

	static Vector3 Wrap(Vector3 e)
	{
		return new Vector3((e.x + 360) % 360, (e.y + 360) % 360, (e.z + 360) % 360);
	}

	public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }

	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
	{
		Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f).normalized;
		if (f == Vector3.zero || r == Vector3.zero)
		{
			return f == Vector3.zero ? identity : FromToRotation(Vector3.forward, f);
		}
		Vector3 u = Vector3.Cross(f, r);
		return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.x, r.y, r.z, 0, u.x, u.y, u.z, 0, f.x, f.y, f.z, 0, 0, 0, 0, 1)));
	}

	public static Quaternion Slerp(Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t))); }
	public static Quaternion Inverse(Quaternion a) { return new Quaternion(N.Quaternion.Inverse(a.q)); }

	public static Quaternion FromToRotation(Vector3 from, Vector3 to)
	{
		Vector3 axis = Vector3.Cross(from, to);
		if (axis.magnitude < 1e-6f)
		{
			axis = Vector3.Dot(from, to) >= 0 ? Vector3.up : Vector3.Cross(from, Math.Abs(from.x) < 0.9f ? new Vector3(1, 0, 0) : Vector3.up);
		}
		return new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized, Vector3.Angle(from, to) * Mathf.Deg2Rad));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.q * b.q); }
	public static Vector3 operator *(Quaternion a, Vector3 v) { return N.Vector3.Transform(v, a.q); }
}

public static class Mathf {

	public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);

	public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	public static float Clamp01(float value) { return Clamp(value, 0, 1); }
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
}

public struct Rect {

	public float x, y, width, height;

	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public struct Ray {

	public Vector3 origin, direction;

	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct LayerMask {

	public int value;

	public static implicit operator int(LayerMask mask) { return mask.value; }
	public static implicit operator LayerMask(int value) { LayerMask m; m.value = value; return m; }
}

public static class Random {

	static System.Random rng = new System.Random(0);

	public static int seed { set { rng = new System.Random(value); } }

	// The int range excludes max; the float range includes it.
	public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
	public static float Range(float min, float max) { return min + (float)(rng.NextDouble() * (max - min)); }
}
}
