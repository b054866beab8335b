// Stand-in for the Unity engine (UnityEngine): the seeded random generator (xorshift128).
using System;

namespace UnityEngine
{
	public static class Random
	{
		const int DefaultSeed = 0;
		static uint s0, s1, s2, s3;
		static int lastSeed;

		/// <summary>
		/// The generator always starts from seed 0 here and returns to it on every reset, so
		/// sequences repeat between runs; Unity seeds it differently at each start.
		/// </summary>
		static Random() { InitState(DefaultSeed); }

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook() { EngineHooks.Reset += () => InitState(DefaultSeed); }

		public static void InitState(int seed)
		{
			lastSeed = seed;
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
		}

		[Obsolete("Deprecated. Use InitState() function or Random.state property instead.")]
		public static int seed
		{
			get { return lastSeed; }
			set { InitState(value); }
		}

		static uint Next()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		/// <summary>Uniform in [0, 1], both ends included.</summary>
		public static float value => (Next() & 0x7FFFFFu) / (float)0x7FFFFF;

		public static float Range(float min, float max) => min + (max - min) * value;

		public static int Range(int min, int max)
		{
			if (min == max) return min;
			if (min < max) return (int)(min + Next() % (uint)((long)max - min));
			return (int)(min - Next() % (uint)((long)min - max));
		}

		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					var v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}

		public static Vector3 onUnitSphere
		{
			get
			{
				while (true)
				{
					var v = insideUnitSphere;
					float m = v.magnitude;
					if (m > 1e-4f) return v / m;
				}
			}
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					var v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1f) return v;
				}
			}
		}
	}
}
