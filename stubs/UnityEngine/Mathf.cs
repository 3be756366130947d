// Stand-in for the Unity engine's maths helpers (UnityEngine.Mathf), not the engine itself.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Rad2Deg = 57.29578f;

		public static float Clamp01(float fValue)
		{
			return fValue < 0f ? 0f : (fValue > 1f ? 1f : fValue);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		public static float InverseLerp(float a, float b, float fValue)
		{
			return a == b ? 0f : Clamp01((fValue - a) / (b - a));
		}

		public static int RoundToInt(float fValue)
		{
			return (int)Math.Round(fValue, MidpointRounding.ToEven);
		}

		public static int Max(int a, int b)
		{
			return a > b ? a : b;
		}

		public static float Atan2(float y, float x)
		{
			return (float)Math.Atan2(y, x);
		}
	}
}
