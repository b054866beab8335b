// Stand-in for DOTween (DG.Tweening): enums, delegates and plug-in option structs.
namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Unset, Linear,
		InSine, OutSine, InOutSine,
		InQuad, OutQuad, InOutQuad,
		InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart,
		InQuint, OutQuint, InOutQuint,
		InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc,
		InElastic, OutElastic, InOutElastic,
		InBack, OutBack, InOutBack,
		/// <summary>
		/// Unlike DOTween's Ease, this enum has no Flash, InFlash, OutFlash or InOutFlash.
		/// </summary>
		InBounce, OutBounce, InOutBounce
	}

	public enum LoopType { Restart, Yoyo, Incremental }

	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }
}

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions { public bool snapping; }
	public struct VectorOptions { public AxisConstraint axisConstraint; public bool snapping; }
	public struct ColorOptions { public bool alphaOnly; }
	public struct QuaternionOptions { public RotateMode rotateMode; }
}
