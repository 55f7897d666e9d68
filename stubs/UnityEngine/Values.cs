// Stand-in for UnityEngine's Vector2, Vector3, Quaternion, Color, Mathf and Random: not Unity, only the
// members that the scripts of src/ and the stand-in call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		//Turns about z, then x, then y, in degrees.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Turn(0, 1, 0, y) * Turn(1, 0, 0, x) * Turn(0, 0, 1, z);
		}

		static Quaternion Turn(float axisX, float axisY, float axisZ, float degrees)
		{
			var half = degrees * Mathf.PI / 360;
			var sin = (float)Math.Sin(half);
			return new Quaternion(axisX * sin, axisY * sin, axisZ * sin, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var turned = rotation * new Quaternion(point.x, point.y, point.z, 0) * new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
			return new Vector3(turned.x, turned.y, turned.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1);
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Cos(float f) => (float)Math.Cos(f);

		public static float Round(float f) => (float)Math.Round(f);

		/// <summary>
		/// No clamp to 0..length, unlike Unity, so float rounding can land just outside that range.
		/// </summary>
		public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;

		public static float Abs(float f) => Math.Abs(f);

		public static int Abs(int value) => Math.Abs(value);

		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		//max excluded
		public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;

		/// <summary>
		/// Never returns max, since NextDouble stays below 1; Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
