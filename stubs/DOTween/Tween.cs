// Stand-in for DOTween (DG.Tweening): Tween, Tweener and Sequence, the time logic of one tween.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object id, target;
		internal float delay, elapsedDelay, duration;
		internal bool delayComplete = true;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease easeType = Ease.OutQuad;
		internal float easeOvershoot = 1.70158f, easePeriod;
		internal bool isRelative, isFrom, isIndependentUpdate, autoKill = true;
		internal bool active = true, isPlaying = true, isComplete, playedOnce, startupDone;
		internal int completedLoops;
		internal float position;
		internal Sequence sequenceParent;
		internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;

		internal float FullDuration => duration <= 0f ? 0f : loops < 0 ? float.PositiveInfinity : duration * loops;
		internal float Elapsed => isComplete ? duration * Math.Max(loops, 1) : completedLoops * duration + position;

		internal virtual void Startup() { startupDone = true; }

		// Shows the state at the current loop/position; prevLoops/prevPosition are where it was before.
		internal abstract void Render(int prevLoops, float prevPosition);

		// Puts everything back at the start values (no callbacks).
		internal abstract void RenderRewind();

		// One frame of playing time.
		internal void Advance(float dt)
		{
			if (!delayComplete)
			{
				elapsedDelay += dt;
				if (elapsedDelay < delay) return;
				dt = elapsedDelay - delay;
				elapsedDelay = delay;
				delayComplete = true;
			}
			GotoElapsed(Elapsed + dt, true);
			if (active && isComplete && autoKill && sequenceParent == null) TweenManager.Kill(this);
		}

		// Moves to the given time after the delay (across loops) and fires the callbacks that fall due.
		internal void GotoElapsed(float elapsed, bool playing)
		{
			if (!startupDone) Startup();
			if (playing && !playedOnce)
			{
				playedOnce = true;
				TweenManager.Invoke(onStart);
				if (!active) return;
			}
			int prevLoops = completedLoops;
			float prevPosition = position;
			bool wasComplete = isComplete;
			if (elapsed >= FullDuration)
			{
				isComplete = true;
				completedLoops = Math.Max(loops, 1);
				position = duration;
			}
			else
			{
				isComplete = false;
				completedLoops = (int)(elapsed / duration);
				position = elapsed - completedLoops * duration;
			}
			Render(prevLoops, prevPosition);
			for (int i = prevLoops; i < completedLoops && active && !wasComplete; i++) TweenManager.Invoke(onStepComplete);
			if (active) TweenManager.Invoke(onUpdate);
			if (active && isComplete && !wasComplete)
			{
				isPlaying = false;
				TweenManager.Invoke(onComplete);
			}
		}

		internal void Rewind(bool includeDelay)
		{
			isPlaying = false;
			if (includeDelay) { elapsedDelay = 0f; delayComplete = delay <= 0f; }
			if (!startupDone) Startup();
			completedLoops = 0;
			position = 0f;
			isComplete = false;
			playedOnce = false;
			RenderRewind();
		}

		internal void Restart(bool includeDelay, float changeDelayTo)
		{
			if (changeDelayTo >= 0f) delay = changeDelayTo;
			Rewind(includeDelay);
			isPlaying = true;
		}

		internal void Complete()
		{
			if (loops < 0 || isComplete) return;
			delayComplete = true;
			GotoElapsed(FullDuration, false);
			isPlaying = false;
			if (active && autoKill && sequenceParent == null) TweenManager.Kill(this);
		}

		// Loop index and eased progress (0..1, mirrored on yoyo return loops) at the current position.
		internal float EasedProgress(out int loopIndex)
		{
			loopIndex = isComplete ? Math.Max(loops, 1) - 1 : completedLoops;
			float pos = loopType == LoopType.Yoyo && loopIndex % 2 == 1 ? duration - position : position;
			return EaseCurves.Evaluate(easeType, pos, duration, easeOvershoot, easePeriod);
		}
	}

	public abstract class Tweener : Tween
	{
		internal abstract void ApplyFrom();
	}

	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float time;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> items = new List<Item>();
		internal float lastInsertTime;

		internal Sequence() { }

		/// <summary>
		/// Inserts with no checks, whereas DOTween logs an error and skips a tween that is
		/// inactive, already nested in a Sequence, or added once the Sequence has started.
		/// </summary>
		internal void Insert(float at, Tween t)
		{
			TweenManager.Remove(t);
			at += t.delay;
			t.sequenceParent = this;
			if (t.loops < 0) t.loops = 1;
			t.autoKill = false;
			t.delay = t.elapsedDelay = 0f;
			t.delayComplete = true;
			t.isPlaying = true;
			lastInsertTime = at;
			Add(new Item { time = at, tween = t });
			duration = Math.Max(duration, at + t.duration * t.loops);
		}

		internal void InsertCallback(float at, TweenCallback cb)
		{
			Add(new Item { time = at, callback = cb });
			duration = Math.Max(duration, at);
		}

		void Add(Item item)
		{
			int i = items.Count;
			while (i > 0 && items[i - 1].time > item.time) i--;
			items.Insert(i, item);
		}

		internal override void Render(int prevLoops, float prevPosition)
		{
			int loopNow = isComplete ? Math.Max(loops, 1) - 1 : completedLoops;
			float to = isComplete ? duration : position;
			if (loopNow == prevLoops && to >= prevPosition) { Run(to); return; }
			if (loopNow > prevLoops)
			{
				Run(duration);
				for (int i = prevLoops + 1; i < loopNow && active; i++) { RenderRewind(); Run(duration); }
			}
			RenderRewind();
			Run(to);
		}

		// Plays the children forward up to the given time in this loop.
		void Run(float to)
		{
			foreach (Item item in items.ToArray())
			{
				if (!active) return;
				if (item.time > to) break;
				if (item.callback != null)
				{
					if (!item.fired) { item.fired = true; TweenManager.Invoke(item.callback); }
				}
				else if (!item.tween.isComplete && item.tween.active && !TweenManager.IsDead(item.tween.target))
					item.tween.GotoElapsed(to - item.time, true);
			}
		}

		internal override void RenderRewind()
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				Item item = items[i];
				item.fired = false;
				if (item.tween != null && item.tween.startupDone) item.tween.Rewind(true);
			}
		}

		internal void KillChildren()
		{
			foreach (Item item in items)
				if (item.tween != null && item.tween.active)
				{
					item.tween.active = false;
					if (item.tween is Sequence s) s.KillChildren();
					TweenManager.Invoke(item.tween.onKill);
				}
		}
	}
}
