// Stand-in for the Unity engine's Mathf and Random (Random.Range: float inclusive, int exclusive
// of the upper bound, as in Unity).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float helpers that forward to System.Math, plus a Random whose one shared generator
	/// InitState replaces with a seeded one.
	/// </summary>
	public static class Mathf
	{
		public const float PI = 3.14159274f;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Sign(float f) { return f >= 0 ? 1f : -1f; }
	}

	public static class Random
	{
		static System.Random sRandom = new System.Random();

		public static void InitState(int iSeed) { sRandom = new System.Random(iSeed); }

		public static float value { get { return (float)sRandom.NextDouble(); } }

		public static float Range(float iMin, float iMax)
		{
			// NextDouble stays below 1, so this never returns iMax, unlike Unity's float Range,
			// which can.
			return iMin + (float)sRandom.NextDouble() * (iMax - iMin);
		}

		public static int Range(int iMin, int iMax)
		{
			return iMax <= iMin ? iMin : sRandom.Next(iMin, iMax);
		}
	}
}
