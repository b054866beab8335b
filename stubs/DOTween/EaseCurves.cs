// Stand-in for DOTween (DG.Tweening): the easing equations.
using System;

namespace DG.Tweening
{
	internal static class EaseCurves
	{
		const float HalfPi = MathF.PI / 2f, TwoPi = MathF.PI * 2f;

		// Eased progress of `time` within `duration` (0 at the start, 1 at the end; may overshoot).
		internal static float Evaluate(Ease ease, float time, float duration, float overshoot, float period)
		{
			float t = duration > 0f ? Math.Clamp(time / duration, 0f, 1f) : 1f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - MathF.Cos(t * HalfPi);
				case Ease.OutSine: return MathF.Sin(t * HalfPi);
				case Ease.InOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
				case Ease.InQuad: return In(t, 2);
				// Unset always gives OutQuad here, whereas DOTween resolves it to its configurable
				// default ease, which starts as OutQuad.
				case Ease.Unset:
				case Ease.OutQuad: return Out(t, 2);
				case Ease.InOutQuad: return InOut(t, 2);
				case Ease.InCubic: return In(t, 3);
				case Ease.OutCubic: return Out(t, 3);
				case Ease.InOutCubic: return InOut(t, 3);
				case Ease.InQuart: return In(t, 4);
				case Ease.OutQuart: return Out(t, 4);
				case Ease.InOutQuart: return InOut(t, 4);
				case Ease.InQuint: return In(t, 5);
				case Ease.OutQuint: return Out(t, 5);
				case Ease.InOutQuint: return InOut(t, 5);
				case Ease.InExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
				case Ease.InOutExpo:
					if (t <= 0f || t >= 1f) return t;
					return t < 0.5f ? 0.5f * MathF.Pow(2f, 20f * t - 10f) : 1f - 0.5f * MathF.Pow(2f, -20f * t + 10f);
				case Ease.InCirc: return 1f - MathF.Sqrt(1f - t * t);
				case Ease.OutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
				case Ease.InOutCirc:
					return t < 0.5f ? 0.5f * (1f - MathF.Sqrt(1f - 4f * t * t))
						: 0.5f * (MathF.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f);
				case Ease.InElastic: return Elastic(t, overshoot, period > 0f ? period : 0.3f, 0);
				case Ease.OutElastic: return Elastic(t, overshoot, period > 0f ? period : 0.3f, 1);
				case Ease.InOutElastic: return Elastic(t, overshoot, period > 0f ? period : 0.45f, 2);
				case Ease.InBack: return t * t * ((overshoot + 1f) * t - overshoot);
				case Ease.OutBack: { float u = t - 1f; return u * u * ((overshoot + 1f) * u + overshoot) + 1f; }
				case Ease.InOutBack:
				{
					float s = overshoot * 1.525f, u = 2f * t;
					if (u < 1f) return 0.5f * u * u * ((s + 1f) * u - s);
					u -= 2f;
					return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
				}
				case Ease.InBounce: return 1f - OutBounce(1f - t);
				case Ease.OutBounce: return OutBounce(t);
				case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * t)) : 0.5f * OutBounce(2f * t - 1f) + 0.5f;
				default: return t;
			}
		}

		static float In(float t, int n) => MathF.Pow(t, n);
		static float Out(float t, int n) => 1f - MathF.Pow(1f - t, n);
		static float InOut(float t, int n) => t < 0.5f ? MathF.Pow(2f, n - 1) * MathF.Pow(t, n) : 1f - MathF.Pow(2f - 2f * t, n) / 2f;

		// Elastic with amplitude a (below 1 counts as 1) and period p, both in normalized time; mode 0 in, 1 out, 2 in-out.
		static float Elastic(float t, float a, float p, int mode)
		{
			if (t <= 0f || t >= 1f) return t;
			float s;
			if (a < 1f) { a = 1f; s = p / 4f; }
			else s = p / TwoPi * MathF.Asin(1f / a);
			if (mode == 1) return a * MathF.Pow(2f, -10f * t) * MathF.Sin((t - s) * TwoPi / p) + 1f;
			if (mode == 0) { float u = t - 1f; return -(a * MathF.Pow(2f, 10f * u) * MathF.Sin((u - s) * TwoPi / p)); }
			float v = 2f * t - 1f;
			if (v < 0f) return -0.5f * (a * MathF.Pow(2f, 10f * v) * MathF.Sin((v - s) * TwoPi / p));
			return a * MathF.Pow(2f, -10f * v) * MathF.Sin((v - s) * TwoPi / p) * 0.5f + 1f;
		}

		static float OutBounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1f / d) return n * t * t;
			if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
			if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
			t -= 2.625f / d;
			return n * t * t + 0.984375f;
		}
	}
}
