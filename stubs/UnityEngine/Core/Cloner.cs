// Stand-in for the Unity engine (UnityEngine): Instantiate, copying serialized fields like the engine's serializer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Which fields the engine serializes: public or [SerializeField], not static, const, readonly or [NonSerialized].</summary>
	internal static class Serialization
	{
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		static bool IsCoreType(Type t) =>
			t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
			|| t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject) || t == typeof(object) || t == typeof(ValueType);

		internal static FieldInfo[] Fields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] r)) return r;
			List<Type> chain = new List<Type>();
			for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType) chain.Insert(0, t);
			List<FieldInfo> list = new List<FieldInfo>();
			foreach (Type t in chain)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
						list.Add(f);
			return s_Fields[type] = list.ToArray();
		}

		internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		internal static Type ElementType(Type t) => t.IsArray ? t.GetElementType() : IsList(t) ? t.GetGenericArguments()[0] : null;

		internal static bool IsSerializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableElement(t.GetElementType());
			if (IsList(t)) return IsSerializableElement(t.GetGenericArguments()[0]);
			return IsSerializableElement(t);
		}

		static bool IsSerializableElement(Type t)
		{
			if (t.IsArray || IsList(t) || t.IsPointer || t.IsByRef) return false;
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsGenericType || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) return false;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>Like the engine's serializer: null strings, arrays, lists and [Serializable] class fields become empty values.</summary>
		internal static void FillNulls(object obj, int depth = 0)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(obj);
				if (v != null)
				{
					if (!t.IsValueType && ElementType(t) == null && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && depth < 7) FillNulls(v, depth + 1);
					continue;
				}
				if (t == typeof(string)) v = "";
				else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
				else if (IsList(t)) v = Activator.CreateInstance(t);
				else if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t) && depth < 7) { v = NewInstance(t); FillNulls(v, depth + 1); }
				else continue;
				f.SetValue(obj, v);
			}
		}

		internal static object NewInstance(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}
	}

	internal static class Cloner
	{
		internal static Object Instantiate(Object original, bool setPose, Vector3 position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			if (src == null)
			{
				Object copy = original.ShallowClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<(Component from, Component to)> pairs = new List<(Component, Component)>();
			Engine.suspend++;
			GameObject root;
			try
			{
				root = CloneTree(src, null, map, pairs);
				root.name = src.name + "(Clone)";
				root.scene = Engine.building ?? Engine.activeScene;
				foreach (var (from, to) in pairs) { CopyFields(from, to, map); Serialization.FillNulls(to); }
				if (setPose) { root.m_Transform.m_LocalPosition = position; root.m_Transform.m_LocalRotation = rotation; }
			}
			finally { Engine.suspend--; }
			Engine.RefreshTree(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			go.m_Active = src.m_Active;
			Transform st = src.m_Transform;
			Transform t = st is RectTransform srt ? CopyRect(srt, go.EnsureRectTransform()) : go.m_Transform;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (parent != null) { t.m_Parent = parent; parent.children.Add(t); }
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachComponent(copy);
				if (c is Behaviour b) ((Behaviour)copy).m_Enabled = b.m_Enabled;
				map[c] = copy;
				pairs.Add((c, copy));
			}
			foreach (Transform ch in st.children) CloneTree(ch.m_GameObject, t, map, pairs);
			return go;
		}

		static RectTransform CopyRect(RectTransform from, RectTransform to)
		{
			to.m_AnchorMin = from.m_AnchorMin; to.m_AnchorMax = from.m_AnchorMax;
			to.m_SizeDelta = from.m_SizeDelta; to.m_Pivot = from.m_Pivot;
			return to;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialization.Fields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		/// <summary>
		/// Nested plain objects are copied with their runtime type, so a field keeps a subclass
		/// instance, whereas Unity's serializer (without SerializeReference) rebuilds them as the
		/// field's declared type. The recursion also stops at a depth of 7 here, below Unity's
		/// serialization depth limit of 10.
		/// </summary>
		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return v;
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (Serialization.IsList(t))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth + 1));
				return r;
			}
			if (t.IsValueType || depth > 7) return v;
			object copy = Serialization.NewInstance(t);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}
