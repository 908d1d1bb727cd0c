// Stand-in for Unity's maths types (Vector2, Vector3, Mathf, Random, Color, Time): not Unity, only the
// members that src/ calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);

		public float magnitude => (float)Math.Sqrt(x * x + y * y);

		public static float Distance(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y).magnitude;

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		/// <summary>
		/// A plain exponential easing toward the target: most of the way there after smoothTime.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float share = 1f - (float)Math.Exp(-4f * Time.deltaTime / smoothTime);
			Vector3 next = current + (target - current) * share;
			currentVelocity = (next - current) * (1f / Time.deltaTime);
			return next;
		}

		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public static class Mathf
	{
		/// <summary>
		/// Adding zero turns -0 into 0, so that a rounded value just below zero prints as "0", not "-0".
		/// </summary>
		public static float Round(float f) => (float)Math.Round(f) + 0f;

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

		public static float Sqrt(float f) => (float)Math.Sqrt(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>
		/// The max is excluded.
		/// </summary>
		public static int Range(int min, int max) => random.Next(min, max);

		public static void InitState(int seed) => random = new System.Random(seed);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red => new Color(1, 0, 0, 1);

		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Time
	{
		public static float deltaTime => Engine.frameTime;

		public static float fixedDeltaTime => Engine.frameTime;
	}
}
