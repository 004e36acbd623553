// Stand-in for UnityEngine's Random: Unity's ranges, members the game calls, seedable through InitState.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed)
		{
			rng = new System.Random(seed);
		}

		// Unity's Rand::GetFloat: 23 random bits over 8388607, so both 0 and 1 can come out.
		static float NextFloat()
		{
			return rng.Next(0, 0x800000) * (1f / 8388607f);
		}

		// In [0, 1], both ends included.
		public static float value { get { return NextFloat(); } }

		// In [min, max], both ends included.
		public static float Range(float min, float max)
		{
			float t = NextFloat();
			return min * t + (1f - t) * max;
		}

		// In [min, max), max excluded; min when they are equal; in (max, min] when min > max (as Unity).
		public static int Range(int min, int max)
		{
			if (min < max)
				return (int)(min + rng.NextInt64((long)max - min));
			if (min > max)
				return (int)(min - rng.NextInt64((long)min - max));
			return min;
		}
	}
}
