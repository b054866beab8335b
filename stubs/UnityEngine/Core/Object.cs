// Stand-in for the Unity engine (UnityEngine): the base object, Instantiate, Destroy and Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}

	public class Object
	{
		[NonSerialized] internal int m_InstanceID;
		[NonSerialized] internal bool m_Destroyed, m_DestroyPending;
		[NonSerialized] string m_Name = "";

		public Object() { m_InstanceID = ++Engine.nextId; }

		/// <summary>
		/// Getting or setting name on a destroyed object here just reads or writes the stored
		/// string, while Unity throws when a destroyed object's name is accessed.
		/// </summary>
		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public int GetInstanceID() => m_InstanceID;

		public override string ToString() => m_Destroyed ? "null" : name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => m_InstanceID;
		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (ReferenceEquals(o, null) && other != null) return false;
			return this == o;
		}

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) => !(x == y);
		public static implicit operator bool(Object exists) => !IsNull(exists);

		internal Object ShallowClone()
		{
			Object c = (Object)MemberwiseClone();
			c.m_InstanceID = ++Engine.nextId;
			c.m_Destroyed = c.m_DestroyPending = false;
			return c;
		}

		// Instantiate
		public static Object Instantiate(Object original) => Cloner.Instantiate(original, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Instantiate(original, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

		// Destroy
		public static void Destroy(Object obj) => Engine.Destroy(obj, false);
		public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, true);
		public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

		// Find
		public static Object FindObjectOfType(Type type) => Engine.FindObjectOfType(type);
		public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type) => Engine.FindObjectsOfType(type).ToArray();
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> found = Engine.FindObjectsOfType(typeof(T));
			T[] result = new T[found.Count];
			for (int i = 0; i < result.Length; i++) result[i] = (T)found[i];
			return result;
		}
	}
}
