// Stand-in for the Unity engine: vectors, rotations, colours, rects, Mathf and Random.
using System;

namespace UnityEngine;

public struct Vector2 {
	public float x;
	public float y;

	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}

	public static implicit operator Vector2(Vector3 v) {
		return new Vector2(v.x, v.y);
	}
}

public struct Vector3 {
	public float x;
	public float y;
	public float z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero {
		get { return new Vector3(0, 0, 0); }
	}

	public static Vector3 right {
		get { return new Vector3(1, 0, 0); }
	}

	public static Vector3 forward {
		get { return new Vector3(0, 0, 1); }
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) {
		return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	}

	public static Vector3 operator -(Vector3 a, Vector3 b) {
		return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public static Vector3 operator *(Vector3 a, float d) {
		return new Vector3(a.x * d, a.y * d, a.z * d);
	}

	/// <summary>
	/// Exact comparison of every component in this stub, unlike Unity, whose Vector3 equality is
	/// approximate and treats very close vectors as equal.
	/// </summary>
	public static bool operator ==(Vector3 a, Vector3 b) {
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}

	public static bool operator !=(Vector3 a, Vector3 b) {
		return !(a == b);
	}
}

public struct Quaternion {
	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion(float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity {
		get { return new Quaternion(0, 0, 0, 1); }
	}

	// Degrees; as Unity, z first, then x, then y.
	public static Quaternion Euler(Vector3 euler) {
		double r = Math.PI / 360;
		Quaternion qx = new Quaternion((float)Math.Sin(euler.x * r), 0, 0, (float)Math.Cos(euler.x * r));
		Quaternion qy = new Quaternion(0, (float)Math.Sin(euler.y * r), 0, (float)Math.Cos(euler.y * r));
		Quaternion qz = new Quaternion(0, 0, (float)Math.Sin(euler.z * r), (float)Math.Cos(euler.z * r));
		return Mul(Mul(qy, qx), qz);
	}

	static Quaternion Mul(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator *(Quaternion q, Vector3 v) {
		float tx = 2 * (q.y * v.z - q.z * v.y);
		float ty = 2 * (q.z * v.x - q.x * v.z);
		float tz = 2 * (q.x * v.y - q.y * v.x);
		return new Vector3(
			v.x + q.w * tx + q.y * tz - q.z * ty,
			v.y + q.w * ty + q.z * tx - q.x * tz,
			v.z + q.w * tz + q.x * ty - q.y * tx);
	}
}

public struct Color {
	public float r;
	public float g;
	public float b;
	public float a;

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
}

public struct Rect {
	public float x;
	public float y;
	public float width;
	public float height;

	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	// Setting the far edge sets the size.
	public float xMax {
		get { return x + width; }
		set { width = value - x; }
	}

	public float yMax {
		get { return y + height; }
		set { height = value - y; }
	}
}

public static class Mathf {
	public static float Abs(float f) {
		return Math.Abs(f);
	}

	// t is clamped to 0..1.
	public static float Lerp(float a, float b, float t) {
		t = Math.Clamp(t, 0, 1);
		return a + (b - a) * t;
	}
}

public static class Random {
	static System.Random generator = new System.Random();
	static int seedValue;

	public static int seed {
		get { return seedValue; }
		set {
			seedValue = value;
			generator = new System.Random(value);
		}
	}

	// max is exclusive.
	public static int Range(int min, int max) {
		return generator.Next(min, max);
	}

	/// <summary>
	/// NextDouble is below 1, so max is never returned in this stub, unlike Unity, whose float
	/// Range includes max.
	/// </summary>
	public static float Range(float min, float max) {
		return min + (float)generator.NextDouble() * (max - min);
	}
}
