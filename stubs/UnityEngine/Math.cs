// Stand-in for the game engine (UnityEngine): vectors, rotations, colours, rectangles and the
// number helpers that the scripts use. System.Numerics does the rotation math.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		/// <summary>
		/// Any axis other than 0 or 1 gives z here, while Unity throws for an index outside 0 to 2.
		/// </summary>
		public float this[int axis] { get { return axis == 0 ? x : axis == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// Only a length of exactly zero gives zero here, while Unity also returns zero for tiny
		/// lengths.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 0 ? this / m : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion
	{
		System.Numerics.Quaternion value;

		public static Quaternion identity { get { return new Quaternion { value = System.Numerics.Quaternion.Identity }; } }

		/// <summary>The rotation that turns +Z toward forward, with Y kept up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			float length = forward.magnitude;
			if (length == 0) return identity;
			float yaw = (float)Math.Atan2(forward.x, forward.z);
			float pitch = -(float)Math.Asin(forward.y / length);
			return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(yaw, pitch, 0) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return new Quaternion { value = System.Numerics.Quaternion.Slerp(a.value, b.value, Mathf.Clamp01(t)) };
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			System.Numerics.Vector3 turned = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(point.x, point.y, point.z), rotation.value);
			return new Vector3(turned.X, turned.Y, turned.Z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color blue { get { return new Color(0, 0, 1, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Clamp01(float value) { return Clamp(value, 0, 1); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// NextDouble stays below 1, so max is never returned, while Unity's float Range can return
		/// it.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}
}
