// Stand-in for the Unity engine (UnityEngine): Time, advanced only by the host's frame steps (repeatable runs).
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Unscaled, s_FixedTime;
		static float s_Delta, s_UnscaledDelta, s_TimeScale = 1f, s_FixedDelta = 0.02f, s_MaxDelta = 1f / 3f;
		static int s_Frame;
		static bool s_InFixed;

		public static float time => (float)(s_InFixed ? s_FixedTime : s_Time);
		public static float deltaTime => s_InFixed ? s_FixedDelta : s_Delta;
		public static float unscaledTime => (float)s_Unscaled;
		public static float unscaledDeltaTime => s_UnscaledDelta;
		public static float fixedTime => (float)s_FixedTime;
		public static float fixedDeltaTime { get { return s_FixedDelta; } set { s_FixedDelta = Math.Max(value, 0.0001f); } }
		public static float maximumDeltaTime { get { return s_MaxDelta; } set { s_MaxDelta = value; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = Math.Max(0f, value); } }
		public static int frameCount => s_Frame;
		/// <summary>
		/// This is the sum of the host's frame steps here, unlike Unity, which reads the real
		/// clock.
		/// </summary>
		public static float realtimeSinceStartup => (float)s_Unscaled;

		internal static void BeginFrame(float dt)
		{
			s_Frame++;
			s_UnscaledDelta = dt;
			s_Unscaled += dt;
			s_Delta = Math.Min(dt, s_MaxDelta) * s_TimeScale;
			s_Time += s_Delta;
		}

		internal static bool BeginFixedStep()
		{
			if (s_FixedTime + s_FixedDelta > s_Time + 1e-6) return false;
			s_FixedTime += s_FixedDelta;
			s_InFixed = true;
			return true;
		}
		internal static void EndFixedStep() { s_InFixed = false; }

		internal static void Reset()
		{
			s_Time = s_Unscaled = s_FixedTime = 0;
			s_Delta = s_UnscaledDelta = 0f;
			s_TimeScale = 1f; s_FixedDelta = 0.02f; s_MaxDelta = 1f / 3f;
			s_Frame = 0;
			s_InFixed = false;
		}
	}
}
