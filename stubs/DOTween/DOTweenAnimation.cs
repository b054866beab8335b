// Stand-in for DOTween Pro (DG.Tweening): the DOTweenAnimation component set up in the inspector.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening.Core
{
	/// <summary>
	/// Lacks DOTween Pro's Text, Shake and most Camera types, and the members after Fade are
	/// renumbered, so a type stored as an integer need not match the real numbering.
	/// </summary>
	public enum DOTweenAnimationType
	{
		None, Move, LocalMove, Rotate, LocalRotate, Scale, Color, Fade,
		PunchPosition, PunchRotation, PunchScale, CameraFieldOfView
	}
}

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public DOTweenAnimationType animationType;
		public Component target;
		public float delay;
		public float duration = 1f;
		public Ease easeType = Ease.OutQuad;
		public LoopType loopType = LoopType.Restart;
		public int loops = 1;
		public string id = "";
		public bool isRelative, isFrom, isIndependentUpdate;
		public bool autoKill = true, autoPlay = true, isActive = true;
		public float endValueFloat;
		public Vector3 endValueV3;
		public Color endValueColor = new Color(1f, 1f, 1f, 1f);
		public bool optionalBool0;                  // Move/LocalMove: snapping; Scale: uniform endValueFloat
		public int optionalInt0;                    // Punch: vibrato (0 = 10)
		public float optionalFloat0;                // Punch: elasticity
		public RotateMode optionalRotationMode;
		public bool hasOnStart, hasOnUpdate, hasOnStepComplete, hasOnComplete;
		public UnityEvent onStart = new UnityEvent(), onUpdate = new UnityEvent(), onStepComplete = new UnityEvent(), onComplete = new UnityEvent();

		[System.NonSerialized] public Tween tween;
		[System.NonSerialized] bool created;

		void Start() => EnsureTween();

		void OnDestroy()
		{
			if (tween != null && tween.active) tween.Kill();
			tween = null;
		}

		// The tween is made in Start, or earlier when a DO* call arrives first.
		void EnsureTween()
		{
			if (created || !isActive) return;
			created = true;
			tween = CreateTween();
			if (tween == null) return;
			tween.SetTarget(gameObject).SetDelay(delay).SetLoops(loops, loopType).SetAutoKill(autoKill).OnKill(() => tween = null);
			if (isFrom && tween is Tweener tweener) tweener.SetRelative(isRelative).From();
			else tween.SetRelative(isRelative);
			tween.SetEase(easeType).SetUpdate(isIndependentUpdate);
			if (!string.IsNullOrEmpty(id)) tween.SetId(id);
			if (hasOnStart && onStart != null) tween.OnStart(onStart.Invoke);
			if (hasOnUpdate && onUpdate != null) tween.OnUpdate(onUpdate.Invoke);
			if (hasOnStepComplete && onStepComplete != null) tween.OnStepComplete(onStepComplete.Invoke);
			if (hasOnComplete && onComplete != null) tween.OnComplete(onComplete.Invoke);
			if (autoPlay) tween.Play();
			else tween.Pause();
		}

		Tween CreateTween()
		{
			Component t = target != null ? target : DefaultTarget();
			if (t == null) return null;
			Transform tr = t.transform;
			switch (animationType)
			{
				case DOTweenAnimationType.Move:
					if (tr is RectTransform rt)
						return ShortcutExtensions.Make(() => rt.anchoredPosition3D, v => rt.anchoredPosition3D = v, endValueV3, duration,
							VectorPlugin.Instance, rt, new VectorOptions { snapping = optionalBool0 });
					return tr.DOMove(endValueV3, duration, optionalBool0);
				case DOTweenAnimationType.LocalMove: return tr.DOLocalMove(endValueV3, duration, optionalBool0);
				case DOTweenAnimationType.Rotate: return tr.DORotate(endValueV3, duration, optionalRotationMode);
				case DOTweenAnimationType.LocalRotate: return tr.DOLocalRotate(endValueV3, duration, optionalRotationMode);
				case DOTweenAnimationType.Scale:
					return tr.DOScale(optionalBool0 ? new Vector3(endValueFloat, endValueFloat, endValueFloat) : endValueV3, duration);
				case DOTweenAnimationType.Color: return ColorTween(t, endValueColor, false);
				case DOTweenAnimationType.Fade: return ColorTween(t, new Color(0f, 0f, 0f, endValueFloat), true);
				case DOTweenAnimationType.PunchPosition:
					return Punch(() => tr.localPosition, v => tr.localPosition = v, tr);
				case DOTweenAnimationType.PunchRotation:
					return Punch(() => tr.localEulerAngles, v => tr.localEulerAngles = v, tr);
				case DOTweenAnimationType.PunchScale:
					return Punch(() => tr.localScale, v => tr.localScale = v, tr);
				case DOTweenAnimationType.CameraFieldOfView:
					return t is Camera cam ? cam.DOFieldOfView(endValueFloat, duration) : null;
				default: return null;
			}
		}

		Component DefaultTarget()
		{
			switch (animationType)
			{
				case DOTweenAnimationType.Color:
				case DOTweenAnimationType.Fade:
					return (Component)GetComponent<UnityEngine.UI.Image>() ?? (Component)GetComponent<TMPro.TMP_Text>()
						?? (Component)GetComponent<SpriteRenderer>() ?? (Component)GetComponent<TextMesh>()
						?? (Component)GetComponent<Light>() ?? GetComponent<Renderer>();
				case DOTweenAnimationType.CameraFieldOfView: return GetComponent<Camera>();
				default: return transform;
			}
		}

		Tween Punch(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Transform tr) =>
			ShortcutExtensions.Make(getter, setter, endValueV3, duration, new PunchPlugin(optionalInt0 > 0 ? optionalInt0 : 10, optionalFloat0), tr);

		Tween ColorTween(Component t, Color end, bool alphaOnly)
		{
			DOGetter<Color> getter;
			DOSetter<Color> setter;
			switch (t)
			{
				case UnityEngine.UI.Image c: getter = () => c.color; setter = v => c.color = v; break;
				case TMPro.TMP_Text c: getter = () => c.color; setter = v => c.color = v; break;
				case SpriteRenderer c: getter = () => c.color; setter = v => c.color = v; break;
				case TextMesh c: getter = () => c.color; setter = v => c.color = v; break;
				case Light c: getter = () => c.color; setter = v => c.color = v; break;
				case Renderer c: getter = () => c.material.color; setter = v => c.material.color = v; break;
				default: return null;
			}
			return ShortcutExtensions.Make(getter, setter, end, duration, ColorPlugin.Instance, t, new ColorOptions { alphaOnly = alphaOnly });
		}

		public void DOPlay() { EnsureTween(); DOTween.Play(gameObject); }
		public void DOPause() { EnsureTween(); DOTween.Pause(gameObject); }

		public void DORewind()
		{
			EnsureTween();
			DOTweenAnimation[] anims = GetComponents<DOTweenAnimation>();
			for (int i = anims.Length - 1; i >= 0; i--)
			{
				Tween t = anims[i].tween;
				if (t != null && t.active && t.startupDone) t.Rewind(true);
			}
		}

		public void DORestart() => DORestart(false);

		public void DORestart(bool fromHere)
		{
			EnsureTween();
			if (tween == null) return;
			if (fromHere && isRelative) tween.startupDone = false;
			DOTween.Restart(gameObject);
		}

		public void DOKill()
		{
			created = true;
			DOTween.Kill(gameObject);
			tween = null;
		}

		public void DOPlayById(string id) { EnsureTween(); TweenManager.Each(gameObject, id, TweenManager.Play); }
		public void DORestartById(string id) { EnsureTween(); TweenManager.Each(gameObject, id, t => t.Restart(true, -1f)); }
		public void DORestartAllById(string id) { EnsureTween(); DOTween.Restart(id); }
	}
}
