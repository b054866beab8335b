// Stand-in for DOTween (DG.Tweening.Core): the typed tweener and the value plug-ins it uses.
using System;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		public T2 startValue, endValue, changeValue;
		public TPlugOptions plugOptions;
		public DOGetter<T1> getter;
		public DOSetter<T1> setter;
		internal T2 endValueSet;
		internal T1 startRaw;
		internal ValuePlugin<T1, T2, TPlugOptions> plugin;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, ValuePlugin<T1, T2, TPlugOptions> plugin)
		{
			this.getter = getter;
			this.setter = setter;
			endValueSet = this.endValue = endValue;
			this.duration = duration;
			this.plugin = plugin;
		}

		// Reads the start value from the target (done when the delay has passed, or at once for From).
		internal override void Startup()
		{
			startupDone = true;
			startRaw = getter();
			startValue = plugin.Read(startRaw);
			endValue = isRelative && plugin.RelativeAdds(plugOptions) ? plugin.Add(startValue, endValueSet) : endValueSet;
			if (isFrom) (startValue, endValue) = (endValue, startValue);
			changeValue = plugin.Change(startValue, endValue, plugOptions);
		}

		internal override void ApplyFrom()
		{
			isFrom = true;
			Startup();
			setter(plugin.Evaluate(this, 0f));
		}

		internal override void Render(int prevLoops, float prevPosition)
		{
			float k = EasedProgress(out int loopIndex);
			if (loopType == LoopType.Incremental) k += loopIndex;
			setter(plugin.Evaluate(this, k));
		}

		internal override void RenderRewind() => setter(plugin.Evaluate(this, 0f));
	}

	// How one kind of value is read, combined and written at a progress k (0 = start, 1 = end).
	internal abstract class ValuePlugin<T1, T2, TOpt> where TOpt : struct
	{
		internal abstract T2 Read(T1 raw);
		internal abstract T2 Add(T2 a, T2 b);
		internal abstract T2 Change(T2 start, T2 end, TOpt o);
		internal virtual bool RelativeAdds(TOpt o) => true;
		internal abstract T1 Evaluate(TweenerCore<T1, T2, TOpt> t, float k);
	}

	internal sealed class FloatPlugin : ValuePlugin<float, float, FloatOptions>
	{
		internal static readonly FloatPlugin Instance = new FloatPlugin();
		internal override float Read(float raw) => raw;
		internal override float Add(float a, float b) => a + b;
		internal override float Change(float start, float end, FloatOptions o) => end - start;
		internal override float Evaluate(TweenerCore<float, float, FloatOptions> t, float k)
		{
			float v = t.startValue + t.changeValue * k;
			return t.plugOptions.snapping ? MathF.Round(v) : v;
		}
	}

	internal sealed class VectorPlugin : ValuePlugin<Vector3, Vector3, VectorOptions>
	{
		internal static readonly VectorPlugin Instance = new VectorPlugin();
		internal override Vector3 Read(Vector3 raw) => raw;
		internal override Vector3 Add(Vector3 a, Vector3 b) => a + b;
		internal override Vector3 Change(Vector3 start, Vector3 end, VectorOptions o) => end - start;
		internal override Vector3 Evaluate(TweenerCore<Vector3, Vector3, VectorOptions> t, float k)
		{
			Vector3 v = t.startValue + t.changeValue * k;
			if (t.plugOptions.snapping) v = new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z));
			AxisConstraint axis = t.plugOptions.axisConstraint;
			if (axis == AxisConstraint.None) return v;
			Vector3 cur = t.getter();
			if (axis == AxisConstraint.X) cur.x = v.x;
			else if (axis == AxisConstraint.Y) cur.y = v.y;
			else cur.z = v.z;
			return cur;
		}
	}

	// A punch: shakes away from the start by the "end" vector and settles back to the start.
	internal sealed class PunchPlugin : ValuePlugin<Vector3, Vector3, VectorOptions>
	{
		readonly int vibrato;
		readonly float elasticity;
		internal PunchPlugin(int vibrato, float elasticity) { this.vibrato = Math.Max(vibrato, 1); this.elasticity = Math.Clamp(elasticity, 0f, 1f); }
		internal override Vector3 Read(Vector3 raw) => raw;
		internal override Vector3 Add(Vector3 a, Vector3 b) => a + b;
		internal override Vector3 Change(Vector3 start, Vector3 end, VectorOptions o) => end;
		internal override bool RelativeAdds(VectorOptions o) => false;
		internal override Vector3 Evaluate(TweenerCore<Vector3, Vector3, VectorOptions> t, float k)
		{
			k = Math.Clamp(k, 0f, 1f);
			// The punch follows one continuous damped sine, whereas DOTween's punch shortcuts
			// tween through a computed set of waypoints, so the positions in between differ.
			float swing = MathF.Sin(k * MathF.PI * vibrato) * MathF.Pow(1f - k, 1f + elasticity);
			return t.startValue + t.changeValue * swing;
		}
	}

	internal sealed class ColorPlugin : ValuePlugin<Color, Color, ColorOptions>
	{
		internal static readonly ColorPlugin Instance = new ColorPlugin();
		internal override Color Read(Color raw) => raw;
		internal override Color Add(Color a, Color b) => new Color(a.r + b.r, a.g + b.g, a.b + b.b, a.a + b.a);
		internal override Color Change(Color s, Color e, ColorOptions o) => new Color(e.r - s.r, e.g - s.g, e.b - s.b, e.a - s.a);
		internal override Color Evaluate(TweenerCore<Color, Color, ColorOptions> t, float k)
		{
			Color s = t.startValue, c = t.changeValue;
			if (t.plugOptions.alphaOnly)
			{
				Color cur = t.getter();
				cur.a = s.a + c.a * k;
				return cur;
			}
			return new Color(s.r + c.r * k, s.g + c.g * k, s.b + c.b * k, s.a + c.a * k);
		}
	}

	// Rotations are tweened as euler angles; the axis-add modes turn by the given angles from the start rotation.
	internal sealed class QuaternionPlugin : ValuePlugin<Quaternion, Vector3, QuaternionOptions>
	{
		internal static readonly QuaternionPlugin Instance = new QuaternionPlugin();
		internal override Vector3 Read(Quaternion raw) => raw.eulerAngles;
		internal override Vector3 Add(Vector3 a, Vector3 b) => a + b;
		internal override bool RelativeAdds(QuaternionOptions o) => !AxisAdd(o);
		internal override Vector3 Change(Vector3 start, Vector3 end, QuaternionOptions o)
		{
			if (AxisAdd(o)) return end;
			Vector3 d = end - start;
			if (o.rotateMode == RotateMode.Fast) d = new Vector3(Shortest(d.x), Shortest(d.y), Shortest(d.z));
			return d;
		}
		internal override Quaternion Evaluate(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, float k)
		{
			switch (t.plugOptions.rotateMode)
			{
				case RotateMode.LocalAxisAdd: return t.startRaw * Quaternion.Euler(t.changeValue * k);
				case RotateMode.WorldAxisAdd: return Quaternion.Euler(t.changeValue * k) * t.startRaw;
				default: return Quaternion.Euler(t.startValue + t.changeValue * k);
			}
		}
		static bool AxisAdd(QuaternionOptions o) => o.rotateMode == RotateMode.LocalAxisAdd || o.rotateMode == RotateMode.WorldAxisAdd;
		static float Shortest(float a)
		{
			a %= 360f;
			if (a > 180f) a -= 360f;
			else if (a < -180f) a += 360f;
			return a;
		}
	}
}
