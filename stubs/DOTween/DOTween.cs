// Stand-in for DOTween (DG.Tweening): the DOTween static API and the manager that plays tweens each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		public static Sequence Sequence() => TweenManager.Register(new Sequence());

		public static int Kill(object targetOrId, bool complete = false) => TweenManager.Each(targetOrId, null, t => TweenManager.Kill(t, complete));
		public static int Play(object targetOrId) => TweenManager.Each(targetOrId, null, TweenManager.Play);
		/// <summary>
		/// Counts every live match and only clears isPlaying, so tweens that were already paused
		/// are counted and no OnPause callback runs. DOTween, by contrast, counts only the tweens
		/// it actually pauses and fires their OnPause.
		/// </summary>
		public static int Pause(object targetOrId) => TweenManager.Each(targetOrId, null, t => t.isPlaying = false);
		public static int Rewind(object targetOrId, bool includeDelay = true) => TweenManager.Each(targetOrId, null, t => t.Rewind(includeDelay));
		public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1f) =>
			TweenManager.Each(targetOrId, null, t => t.Restart(includeDelay, changeDelayTo));
		public static int Complete(object targetOrId) => TweenManager.Each(targetOrId, null, t => t.Complete());
	}

	internal static class TweenManager
	{
		static readonly List<Tween> tweens = new List<Tween>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			EngineHooks.Update += Update;
			EngineHooks.Reset += () => { foreach (Tween t in tweens) t.active = false; tweens.Clear(); };
		}

		internal static T Register<T>(T t) where T : Tween { tweens.Add(t); return t; }
		internal static void Remove(Tween t) => tweens.Remove(t);

		static void Update()
		{
			float dt = Time.deltaTime, unscaled = Time.unscaledDeltaTime;
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active || !t.isPlaying) continue;
				if (IsDead(t.target)) { t.active = false; tweens.Remove(t); continue; }
				t.Advance(t.isIndependentUpdate ? unscaled : dt);
			}
		}

		internal static bool IsDead(object target) => target is UnityEngine.Object o && o == null;

		// Applies op to every live top-level tween whose target or id is targetOrId (all of them when null),
		// and, when id is given, whose id is also that id.
		internal static int Each(object targetOrId, object id, Action<Tween> op)
		{
			int n = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.active) continue;
				if (targetOrId != null && !ReferenceEquals(t.target, targetOrId) && !Equals(t.id, targetOrId)) continue;
				if (id != null && !Equals(t.id, id)) continue;
				op(t);
				n++;
			}
			return n;
		}

		internal static void Play(Tween t)
		{
			if (!t.isComplete) t.isPlaying = true;
		}

		internal static void Kill(Tween t, bool complete = false)
		{
			if (!t.active) return;
			if (complete) t.Complete();
			if (!t.active) return;
			t.active = false;
			t.isPlaying = false;
			tweens.Remove(t);
			if (t is Sequence s) s.KillChildren();
			Invoke(t.onKill);
		}

		internal static void Invoke(TweenCallback cb)
		{
			if (cb == null) return;
			try { cb(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}
}
