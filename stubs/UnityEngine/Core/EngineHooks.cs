// Stand-in for the Unity engine (UnityEngine): internal hooks other stand-ins subscribe to.
using System;

namespace UnityEngine
{
	internal static class EngineHooks
	{
		internal static event Action<float> FixedStep; // after all FixedUpdate callbacks of one fixed step: physics runs here
		internal static event Action Update;           // each frame after Update callbacks and coroutines, before LateUpdate
		internal static event Action Reset;            // EngineHost.Reset(): stand-ins clear their static state

		internal static void RaiseFixedStep(float dt)
		{
			if (FixedStep == null) return;
			foreach (Action<float> a in FixedStep.GetInvocationList())
				try { a(dt); } catch (Exception e) { Debug.LogException(e); }
		}

		internal static void RaiseUpdate() => Raise(Update);
		internal static void RaiseReset() => Raise(Reset);

		static void Raise(Action ev)
		{
			if (ev == null) return;
			foreach (Action a in ev.GetInvocationList())
				try { a(); } catch (Exception e) { Debug.LogException(e); }
		}
	}
}
