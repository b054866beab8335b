// Stand-in for DOTween (DG.Tweening): settings, control and shortcut extension methods.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Unlike DOTween, whose setters return a null, killed or already started tween unchanged, each
	/// setter here writes its field whatever the tween's state, and a null tween throws on the
	/// field access.
	/// </summary>
	public static class TweenSettingsExtensions
	{
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
		/// <summary>
		/// A count below -1 is stored as given here, while DOTween turns any count below -1 into -1
		/// (infinite); 0 becomes 1 in both.
		/// </summary>
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.easeType = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			t.delayComplete = delay <= 0f;
			return t;
		}
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }
		public static T From<T>(this T t) where T : Tweener { t.ApplyFrom(); return t; }

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
		public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

		public static Sequence Append(this Sequence s, Tween t) { s.Insert(s.duration, t); return s; }
		public static Sequence Join(this Sequence s, Tween t) { s.Insert(s.lastInsertTime, t); return s; }
		public static Sequence Insert(this Sequence s, float atPosition, Tween t) { s.Insert(atPosition, t); return s; }
		public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.InsertCallback(s.duration, callback); return s; }
	}

	public static class TweenExtensions
	{
		public static bool IsActive(this Tween t) => t != null && t.active;
		public static bool IsPlaying(this Tween t) => t.active && t.isPlaying;

		public static void Kill(this Tween t, bool complete = false)
		{
			if (t != null && t.sequenceParent == null) TweenManager.Kill(t, complete);
		}

		public static void Complete(this Tween t)
		{
			if (t.active) t.Complete();
		}

		public static T Pause<T>(this T t) where T : Tween { if (t.active) t.isPlaying = false; return t; }
		public static T Play<T>(this T t) where T : Tween { if (t.active) TweenManager.Play(t); return t; }

		public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
		{
			if (t.active) t.Restart(includeDelay, changeDelayTo);
		}

		public static void Rewind(this Tween t, bool includeDelay = true)
		{
			if (t.active) t.Rewind(includeDelay);
		}
	}

	public static class ShortcutExtensions
	{
		internal static TweenerCore<T1, T2, TOpt> Make<T1, T2, TOpt>(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
			ValuePlugin<T1, T2, TOpt> plugin, object target, TOpt options = default) where TOpt : struct
		{
			var t = new TweenerCore<T1, T2, TOpt>(getter, setter, endValue, duration, plugin) { plugOptions = options };
			t.target = target;
			return TweenManager.Register(t);
		}

		static TweenerCore<Vector3, Vector3, VectorOptions> Vec(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 end, float duration,
			object target, AxisConstraint axis = AxisConstraint.None, bool snapping = false) =>
			Make(getter, setter, end, duration, VectorPlugin.Instance, target, new VectorOptions { axisConstraint = axis, snapping = snapping });

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
			Vec(() => target.position, v => target.position = v, endValue, duration, target, AxisConstraint.None, snapping);

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
			Vec(() => target.localPosition, v => target.localPosition = v, endValue, duration, target, AxisConstraint.None, snapping);

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
			Vec(() => target.localPosition, v => target.localPosition = v, new Vector3(endValue, 0f, 0f), duration, target, AxisConstraint.X, snapping);

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
			Vec(() => target.localPosition, v => target.localPosition = v, new Vector3(0f, endValue, 0f), duration, target, AxisConstraint.Y, snapping);

		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Make(() => target.rotation, q => target.rotation = q, endValue, duration, QuaternionPlugin.Instance, target, new QuaternionOptions { rotateMode = mode });

		public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Make(() => target.localRotation, q => target.localRotation = q, endValue, duration, QuaternionPlugin.Instance, target, new QuaternionOptions { rotateMode = mode });

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
			Vec(() => target.localScale, v => target.localScale = v, endValue, duration, target);

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) =>
			Vec(() => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration, target);

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration) =>
			Vec(() => target.localScale, v => target.localScale = v, new Vector3(endValue, 0f, 0f), duration, target, AxisConstraint.X);

		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleZ(this Transform target, float endValue, float duration) =>
			Vec(() => target.localScale, v => target.localScale = v, new Vector3(0f, 0f, endValue), duration, target, AxisConstraint.Z);

		public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, float duration) =>
			Make(() => target.color, c => target.color = c, endValue, duration, ColorPlugin.Instance, target);

		public static TweenerCore<Color, Color, ColorOptions> DOColor(this Material target, Color endValue, string property, float duration) =>
			Make(() => target.GetColor(property), c => target.SetColor(property, c), endValue, duration, ColorPlugin.Instance, target);

		public static TweenerCore<Color, Color, ColorOptions> DOColor(this Light target, Color endValue, float duration) =>
			Make(() => target.color, c => target.color = c, endValue, duration, ColorPlugin.Instance, target);

		public static TweenerCore<float, float, FloatOptions> DOIntensity(this Light target, float endValue, float duration) =>
			Make(() => target.intensity, v => target.intensity = v, endValue, duration, FloatPlugin.Instance, target);

		public static TweenerCore<float, float, FloatOptions> DOFieldOfView(this Camera target, float endValue, float duration) =>
			Make(() => target.fieldOfView, v => target.fieldOfView = v, endValue, duration, FloatPlugin.Instance, target);

		public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
	}

	// DOTween Pro's TextMeshPro module.
	public static class ShortcutExtensionsTMPText
	{
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this TMPro.TMP_Text target, float endValue, float duration)
		{
			var t = target.transform.DOScale(endValue, duration);
			t.target = target;
			return t;
		}
	}
}
