// Stand-in for the Unity engine (UnityEngine): coroutines and yield instructions, run by the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Running, NextFrame, Seconds, Child }
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal Wait wait;
		internal double until;
		internal int frame;
		internal Coroutine waiter;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}

	/// <summary>The coroutine scheduler: every running coroutine in start order.</summary>
	internal static class Coroutines
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerator Invoke(MonoBehaviour mb, string methodName, object value)
		{
			Type type = mb.GetType();
			if (!s_Methods.TryGetValue((type, methodName), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (c.Name == methodName && c.GetParameters().Length <= 1 && typeof(IEnumerator).IsAssignableFrom(c.ReturnType)) { m = c; break; }
				s_Methods[(type, methodName)] = m;
			}
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			try
			{
				object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
				return (IEnumerator)m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e) { Debug.LogException(e, mb); return null; }
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy || owner.m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			(owner.routines ??= new List<Coroutine>()).Add(c);
			all.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			if (owner.routines == null) return;
			foreach (Coroutine c in owner.routines.ToArray())
				if (match(c)) { c.done = true; owner.routines.Remove(c); }
		}

		/// <summary>Runs the coroutine up to its next yield and records what it waits for.</summary>
		internal static void Advance(Coroutine c)
		{
			while (!c.done)
			{
				bool more;
				try { more = c.routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, c.owner); more = false; }
				if (c.done) return;
				if (!more) { Finish(c); return; }
				c.frame = Time.frameCount;
				object y = c.routine.Current;
				Coroutine child = y as Coroutine;
				if (child == null && y is IEnumerator nested)
				{
					child = Start(c.owner, nested, null);
					if (child == null) { c.wait = Coroutine.Wait.NextFrame; return; }
				}
				if (child != null)
				{
					if (child.done) continue;
					child.waiter = c;
					c.wait = Coroutine.Wait.Child;
					return;
				}
				if (y is WaitForSeconds ws) { c.wait = Coroutine.Wait.Seconds; c.until = Time.s_Time + ws.m_Seconds; }
				else c.wait = Coroutine.Wait.NextFrame;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			c.owner.routines?.Remove(c);
			Coroutine w = c.waiter;
			if (w != null && !w.done && w.wait == Coroutine.Wait.Child) { w.wait = Coroutine.Wait.Running; Advance(w); }
		}

		/// <summary>Resumes, in start order, the coroutines whose wait is over: NextFrame (with Seconds), after Update.</summary>
		internal static void Resume()
		{
			int n = all.Count;
			for (int i = 0; i < n; i++)
			{
				Coroutine c = all[i];
				if (c.done) continue;
				bool ready = c.frame < Time.frameCount && (c.wait == Coroutine.Wait.NextFrame || c.wait == Coroutine.Wait.Seconds && Time.s_Time >= c.until);
				if (ready) { c.wait = Coroutine.Wait.Running; Advance(c); }
			}
		}

		internal static void Compact() => all.RemoveAll(c => c.done);
	}
}
