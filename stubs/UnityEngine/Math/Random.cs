// Stand-in for Unity's UnityEngine.Random: a xorshift128 generator seeded from the clock, or by InitState.
using System;

namespace UnityEngine
{
	public static class Random
	{
		private static uint s0, s1, s2, s3;

		static Random()
		{
			InitState(Environment.TickCount ^ (int)DateTime.UtcNow.Ticks);
		}

		/// <summary>Starts the sequence again from the seed: the same seed gives the same numbers.</summary>
		public static void InitState(int seed)
		{
			// Fill the state from the seed with a linear congruential step, as xorshift wants a non-zero state.
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
			if ((s0 | s1 | s2 | s3) == 0) s3 = 1;
		}

		private static uint NextUInt()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1;
			s1 = s2;
			s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		/// <summary>A random number in [0, 1], both ends included.</summary>
		public static float value
		{
			get { return (NextUInt() & 0x7FFFFFu) / (float)0x7FFFFF; }
		}

		/// <summary>A random float in [min, max], both ends included.</summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// <summary>A random int in [min, max): max is excluded (if min > max, in (max, min]).</summary>
		public static int Range(int min, int max)
		{
			if (min < max) return (int)(min + (NextUInt() % (uint)((long)max - min)));
			if (min > max) return (int)(min - (NextUInt() % (uint)((long)min - max)));
			return min;
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				float r = (float)Math.Sqrt(value);
				float angle = value * 2f * Mathf.PI;
				return new Vector2(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle));
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f);
				float angle = value * 2f * Mathf.PI;
				float r = (float)Math.Sqrt(Math.Max(0f, 1f - z * z));
				return new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
			}
		}

		public static Vector3 insideUnitSphere
		{
			get { return onUnitSphere * (float)Math.Pow(value, 1.0 / 3.0); }
		}

		public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax)
		{
			float h = Mathf.Lerp(hueMin, hueMax, value);
			float s = Mathf.Lerp(saturationMin, saturationMax, value);
			float v = Mathf.Lerp(valueMin, valueMax, value);
			return Color.HSVToRGB(h, s, v);
		}
	}
}
