// Stand-in for the Unity engine (UnityEngine.Events): UnityEvent and UnityAction, with runtime listeners and the
// inspector's persistent calls (kept with the event, so Instantiate copies them and re-points their targets).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		[Serializable]
		public class PersistentCall
		{
			public Object target;
			public string methodName;
		}

		[SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

		/// <summary>A call set up in the inspector: a method without parameters on a target object.</summary>
		public void AddPersistentListener(Object target, string methodName) =>
			m_PersistentCalls.Add(new PersistentCall { target = target, methodName = methodName });

		protected void InvokePersistent()
		{
			foreach (PersistentCall call in m_PersistentCalls.ToArray())
				if (call.target != null)
					call.target.GetType().GetMethod(call.methodName, Type.EmptyTypes).Invoke(call.target, null);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction> m_Calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => m_Calls.Add(call);
		public void RemoveListener(UnityAction call) => m_Calls.Remove(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		public void Invoke()
		{
			InvokePersistent();
			foreach (UnityAction call in m_Calls.ToArray()) call();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		[NonSerialized] readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => m_Calls.Remove(call);
		public void RemoveAllListeners() => m_Calls.Clear();
		public void Invoke(T0 arg0)
		{
			InvokePersistent();
			foreach (UnityAction<T0> call in m_Calls.ToArray()) call(arg0);
		}
	}
}
