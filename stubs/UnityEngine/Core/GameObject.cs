// Stand-in for the Unity engine (UnityEngine): game objects (components, active state, tags, layers, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal Transform m_Transform;
		[NonSerialized] internal SceneData scene;
		[NonSerialized] internal bool m_Active = true;
		[NonSerialized] string m_Tag = "Untagged";
		[NonSerialized] int m_Layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			AttachComponent(m_Transform);
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public GameObject gameObject => this;
		public Transform transform => m_Transform;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_Active) return false;
				return true;
			}
		}
		public bool isStatic { get; set; }
		/// <summary>
		/// Any int is stored as the layer here, unlike Unity, which rejects a layer outside 0 to 31
		/// with an error.
		/// </summary>
		public int layer { get { return m_Layer; } set { m_Layer = value; } }
		/// <summary>
		/// Any string is accepted as a tag in this stub, and null becomes "Untagged", unlike Unity,
		/// which throws for a tag that is not defined in the project.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) => m_Tag == tag;

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Engine.version++;
			Engine.RefreshTree(this);
		}

		// Components
		internal void AttachComponent(Component c)
		{
			c.m_GameObject = this;
			components.Add(c);
			Engine.version++;
		}

		/// <summary>Swaps the plain Transform for a RectTransform, keeping the hierarchy and local values (UI objects need one).</summary>
		internal RectTransform EnsureRectTransform()
		{
			if (m_Transform is RectTransform rt) return rt;
			Transform old = m_Transform;
			rt = new RectTransform();
			rt.m_GameObject = this;
			rt.m_LocalPosition = old.m_LocalPosition;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rt;
			rt.children.AddRange(old.children);
			foreach (Transform ch in rt.children) ch.m_Parent = rt;
			old.children.Clear();
			old.m_Parent = null;
			components[components.IndexOf(old)] = rt;
			old.m_Destroyed = true;
			m_Transform = rt;
			Engine.version++;
			return rt;
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent asking for invalid type " + (componentType == null ? "null" : componentType.Name));
				return null;
			}
			if (componentType == typeof(RectTransform)) return EnsureRectTransform();
			if (componentType == typeof(Transform)) return m_Transform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			Serialization.FillNulls(c);
			AttachComponent(c);
			Engine.UpdateState(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type)
		{
			if (type == null) return null;
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in components) if (c is T t) r.Add(t);
			return r.ToArray();
		}
		public Component[] GetComponents(Type type)
		{
			List<Component> r = new List<Component>();
			foreach (Component c in components) if (type.IsInstanceOfType(c)) r.Add(c);
			return r.ToArray();
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default;
		}
		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			CollectInChildren(this, includeInactive, c => { if (c is T t) r.Add(t); });
			return r.ToArray();
		}
		public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> r = new List<Component>();
			CollectInChildren(this, includeInactive, c => { if (type.IsInstanceOfType(c)) r.Add(c); });
			return r.ToArray();
		}
		static void CollectInChildren(GameObject go, bool includeInactive, Action<Component> add)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components) add(c);
			foreach (Transform ch in go.m_Transform.children) CollectInChildren(ch.m_GameObject, includeInactive, add);
		}

		public T GetComponentInParent<T>()
		{
			T[] all = GetComponentsInParent<T>(false);
			return all.Length > 0 ? all[0] : default;
		}
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy) continue;
				Component c = t.m_GameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!includeInactive && !t.m_GameObject.activeInHierarchy) continue;
				foreach (Component c in t.m_GameObject.components) if (c is T x) r.Add(x);
			}
			return r.ToArray();
		}

		// Messages
		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			if (!Messages.Broadcast(this, methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, object value) => SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				any |= Messages.Deliver(t.m_GameObject, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
		}

		// Find
		public static GameObject Find(string name) => Engine.FindGameObject(name);
	}
}
