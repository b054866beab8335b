// Stand-in for the Unity engine (UnityEngine): the object registry, lifecycle callbacks, scenes and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		internal readonly string name;
		internal SceneData(string name) { this.name = name; }
	}

	/// <summary>Engine messages of one component type, found once by reflection (private and inherited too).</summary>
	internal sealed class TypeCache
	{
		internal readonly MethodInfo awake, onEnable, start, update, fixedUpdate, lateUpdate, onDisable, onDestroy;

		internal TypeCache(Type type)
		{
			awake = Find(type, "Awake"); onEnable = Find(type, "OnEnable"); start = Find(type, "Start");
			update = Find(type, "Update"); fixedUpdate = Find(type, "FixedUpdate"); lateUpdate = Find(type, "LateUpdate");
			onDisable = Find(type, "OnDisable"); onDestroy = Find(type, "OnDestroy");
		}

		static MethodInfo Find(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == 0) return m;
			return null;
		}

		static readonly Dictionary<Type, TypeCache> s_All = new Dictionary<Type, TypeCache>();
		internal static TypeCache Of(Type type)
		{
			if (!s_All.TryGetValue(type, out TypeCache tc)) s_All[type] = tc = new TypeCache(type);
			return tc;
		}
	}

	internal static class Engine
	{
		internal static int nextId, version, suspend;
		internal static readonly List<GameObject> objects = new List<GameObject>(); // creation order
		internal static readonly SceneData prefabScene = new SceneData("<prefabs>"), ddolScene = new SceneData("DontDestroyOnLoad");
		internal static SceneData activeScene = new SceneData(""), building;
		/// <summary>
		/// Scenes are code delegates keyed by scene name that create the objects when run, in place
		/// of the scene assets Unity loads from the build settings.
		/// </summary>
		internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Component> s_StartQueue = new List<Component>(), s_Fixed = new List<Component>(), s_Update = new List<Component>(), s_Late = new List<Component>();
		static readonly List<Object> s_PendingDestroy = new List<Object>();
		static readonly List<(string name, int mode)> s_PendingLoads = new List<(string, int)>(); // mode 0 single, 1 additive, 2 unload
		static readonly Dictionary<Type, (int version, Object found)> s_FindCache = new Dictionary<Type, (int, Object)>();
		static readonly Dictionary<Type, (int version, Object[] found)> s_FindAllCache = new Dictionary<Type, (int, Object[])>();

		internal static void Register(GameObject go)
		{
			go.scene = building ?? activeScene;
			objects.Add(go);
			version++;
		}

		internal static bool IsLive(GameObject go) => !go.m_Destroyed && go.m_Transform.root.m_GameObject.scene != prefabScene;
		internal static bool IsFindable(GameObject go) => !go.m_Destroyed && go.activeInHierarchy && IsLive(go);

		internal static void Call(Component c, MethodInfo m)
		{
			if (m == null) return;
			try
			{
				object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
				if (r is IEnumerator e && c is MonoBehaviour mb) Coroutines.Start(mb, e, null);
			}
			catch (Exception e) { Debug.LogException(e, c); }
		}

		// Lifecycle: brings a component's callbacks in line with its object's active state and its enabled flag.
		internal static void UpdateState(Component c)
		{
			if (suspend > 0 || c.m_Destroyed) return;
			GameObject go = c.m_GameObject;
			if (go == null || !IsLive(go)) return;
			TypeCache tc = TypeCache.Of(c.GetType());
			if (!go.activeInHierarchy)
			{
				if (c.enabledState) { c.enabledState = false; Call(c, tc.onDisable); }
				if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				return;
			}
			if (!c.awoken)
			{
				c.awoken = true;
				if (tc.fixedUpdate != null) s_Fixed.Add(c);
				if (tc.update != null) s_Update.Add(c);
				if (tc.lateUpdate != null) s_Late.Add(c);
				Call(c, tc.awake);
				if (c.m_Destroyed || !go.activeInHierarchy) return;
			}
			bool want = !(c is Behaviour b) || b.m_Enabled;
			if (want && !c.enabledState)
			{
				c.enabledState = true;
				if (!c.started) s_StartQueue.Add(c);
				Call(c, tc.onEnable);
			}
			else if (!want && c.enabledState)
			{
				c.enabledState = false;
				Call(c, tc.onDisable);
			}
		}

		internal static void RefreshTree(GameObject go)
		{
			if (suspend > 0 || go.m_Destroyed) return;
			foreach (Component c in go.components.ToArray()) UpdateState(c);
			foreach (Transform ch in go.m_Transform.children.ToArray()) RefreshTree(ch.m_GameObject);
		}

		/// <summary>After a builder: every live object in creation order gets the callbacks it is due.</summary>
		internal static void SyncAll()
		{
			if (suspend > 0) return;
			foreach (GameObject go in objects.ToArray())
				if (!go.m_Destroyed && IsLive(go))
					foreach (Component c in go.components.ToArray()) UpdateState(c);
		}

		// Destroy
		internal static void Destroy(Object obj, bool now)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			if (now) DestroyNow(obj);
			else if (!obj.m_DestroyPending) { obj.m_DestroyPending = true; s_PendingDestroy.Add(obj); }
		}

		static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_Destroyed = true;
			version++;
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform ch in go.m_Transform.children) Collect(ch.m_GameObject, into);
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
				{
					if (c.enabledState) { c.enabledState = false; Call(c, TypeCache.Of(c.GetType()).onDisable); }
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				}
			foreach (GameObject g in tree)
				foreach (Component c in g.components.ToArray())
				{
					if (c.m_Destroyed) continue;
					if (c.awoken) Call(c, TypeCache.Of(c.GetType()).onDestroy);
					c.m_Destroyed = true;
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
				}
			foreach (GameObject g in tree) g.m_Destroyed = true;
			Transform t = go.m_Transform;
			if (t.m_Parent != null) { t.m_Parent.children.Remove(t); t.m_Parent = null; }
		}

		static void DestroyComponent(Component c)
		{
			if (c.enabledState) { c.enabledState = false; Call(c, TypeCache.Of(c.GetType()).onDisable); }
			if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			if (c.awoken && !c.m_Destroyed) Call(c, TypeCache.Of(c.GetType()).onDestroy);
			c.m_Destroyed = true;
			c.m_GameObject?.components.Remove(c);
		}

		static void ProcessDestroys()
		{
			while (s_PendingDestroy.Count > 0)
			{
				Object[] batch = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in batch) { o.m_DestroyPending = false; DestroyNow(o); }
			}
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.m_GameObject;
			if (go == null) return;
			// A child object silently moves its whole root to the DontDestroyOnLoad scene, whereas
			// Unity logs a warning that this works only for root GameObjects.
			GameObject root = go.m_Transform.root.m_GameObject;
			if (root.scene != prefabScene) root.scene = ddolScene;
		}

		// Find
		internal static Object FindObjectOfType(Type type)
		{
			if (s_FindCache.TryGetValue(type, out var hit) && hit.version == version) return hit.found;
			Object found = null;
			foreach (GameObject go in objects)
			{
				if (!IsFindable(go)) continue;
				if (type.IsInstanceOfType(go)) { found = go; break; }
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) { found = c; break; }
				if (found != null) break;
			}
			s_FindCache[type] = (version, found);
			return found;
		}

		internal static List<Object> FindObjectsOfType(Type type)
		{
			if (s_FindAllCache.TryGetValue(type, out var hit) && hit.version == version) return new List<Object>(hit.found);
			List<Object> r = new List<Object>();
			foreach (GameObject go in objects)
			{
				if (!IsFindable(go)) continue;
				if (type.IsInstanceOfType(go)) r.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) r.Add(c);
			}
			s_FindAllCache[type] = (version, r.ToArray());
			return r;
		}

		internal static GameObject FindGameObject(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) return null;
			string last = parts[parts.Length - 1];
			foreach (GameObject go in objects)
			{
				if (go.name != last || !IsFindable(go)) continue;
				Transform t = go.m_Transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.m_Parent;
					ok = t != null && t.m_GameObject.name == parts[i];
				}
				if (ok && rooted && t.m_Parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}

		// Scenes
		internal static void RequestLoad(string name, int mode) => s_PendingLoads.Add((name, mode));

		internal static bool IsLoaded(string name)
		{
			foreach (GameObject go in objects)
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && go.scene.name == name) return true;
			return activeScene.name == name;
		}

		internal static void LoadNow(string name, bool additive)
		{
			if (name == null || !builders.TryGetValue(name, out Action build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (!additive) DestroyRoots(s => s != ddolScene && s != prefabScene);
			SceneData scene = new SceneData(name);
			if (!additive) activeScene = scene;
			SceneData outer = building;
			building = scene;
			suspend++;
			try { build(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { suspend--; building = outer; }
			version++;
			SyncAll();
		}

		static void DestroyRoots(Predicate<SceneData> which)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null && which(go.scene)) DestroyNow(go);
		}

		static void ProcessLoads()
		{
			if (s_PendingLoads.Count == 0) return;
			var batch = s_PendingLoads.ToArray();
			s_PendingLoads.Clear();
			foreach (var (name, mode) in batch)
			{
				if (mode == 2) DestroyRoots(s => s.name == name && s != ddolScene && s != prefabScene);
				else LoadNow(name, mode == 1);
			}
		}

		// Frame loop
		static void RunStarts()
		{
			while (s_StartQueue.Count > 0)
			{
				Component[] batch = s_StartQueue.ToArray();
				s_StartQueue.Clear();
				foreach (Component c in batch)
				{
					if (c.m_Destroyed || c.started || !c.enabledState) continue;
					c.started = true;
					Call(c, TypeCache.Of(c.GetType()).start);
				}
			}
		}

		static void Run(List<Component> list, Func<TypeCache, MethodInfo> pick)
		{
			int n = list.Count;
			for (int i = 0; i < n; i++)
			{
				Component c = list[i];
				if (c.enabledState && c.started && !c.m_Destroyed) Call(c, pick(TypeCache.Of(c.GetType())));
			}
		}

		internal static void Step(float dt)
		{
			Time.BeginFrame(dt);
			Input.BeginFrame();
			RunStarts();
			while (Time.BeginFixedStep())
			{
				Run(s_Fixed, t => t.fixedUpdate);
				EngineHooks.RaiseFixedStep(Time.fixedDeltaTime);
				Time.EndFixedStep();
			}
			RunStarts();
			Run(s_Update, t => t.update);
			Coroutines.Resume();
			EngineHooks.RaiseUpdate();
			Run(s_Late, t => t.lateUpdate);
			ProcessDestroys();
			Compact();
			ProcessLoads();
		}

		static void Compact()
		{
			objects.RemoveAll(go => go.m_Destroyed);
			s_Fixed.RemoveAll(c => c.m_Destroyed);
			s_Update.RemoveAll(c => c.m_Destroyed);
			s_Late.RemoveAll(c => c.m_Destroyed);
			Coroutines.Compact();
		}

		internal static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.components) { c.m_Destroyed = true; c.enabledState = false; }
			}
			foreach (Coroutine c in Coroutines.all) c.done = true;
			objects.Clear();
			s_StartQueue.Clear(); s_Fixed.Clear(); s_Update.Clear(); s_Late.Clear();
			s_PendingDestroy.Clear(); s_PendingLoads.Clear(); s_FindCache.Clear(); s_FindAllCache.Clear();
			Coroutines.all.Clear();
			activeScene = new SceneData("");
			building = null;
			suspend = 0;
			nextId = 0;
			version++;
		}
	}

	/// <summary>SendMessage and friends: methods found by name on MonoBehaviours (private and inherited too).</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			if (s_Cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
			List<MethodInfo> r = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) r.Add(m);
			return s_Cache[(type, name)] = r.ToArray();
		}

		static MethodInfo Pick(MethodInfo[] ms, object value)
		{
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (value != null ? ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value) : ps.Length == 0) return m;
			}
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (value != null ? ps.Length == 0 : !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null) return m;
			}
			return ms[0];
		}

		static void Invoke(Component c, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object arg = value;
				if (arg == null && pt.IsValueType && Nullable.GetUnderlyingType(pt) == null)
				{
					Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name + "\nCalling function " + m.Name + " with no parameters but the function requires 1.");
					return;
				}
				if (arg != null && !pt.IsInstanceOfType(arg))
				{
					try { arg = Convert.ChangeType(arg, pt); }
					catch (Exception)
					{
						Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name + ": wrong parameter type " + value.GetType().Name);
						return;
					}
				}
				args = new[] { arg };
			}
			try
			{
				object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
				if (r is IEnumerator e && c is MonoBehaviour mb) Coroutines.Start(mb, e, null);
			}
			catch (Exception e) { Debug.LogException(e, c); }
		}

		/// <summary>Calls the method on every MonoBehaviour of an active live object, disabled ones too. True if anyone had it.</summary>
		internal static bool Deliver(GameObject go, string name, object value)
		{
			if (go.m_Destroyed || !go.activeInHierarchy || !Engine.IsLive(go)) return false;
			bool any = false;
			// By index over the live list, as the engine does: a component added by a receiver gets the message too.
			for (int i = 0; i < go.components.Count; i++)
			{
				Component c = go.components[i];
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo[] ms = Find(c.GetType(), name);
				if (ms.Length == 0) continue;
				any = true;
				Invoke(c, Pick(ms, value), value);
			}
			return any;
		}

		internal static bool Broadcast(GameObject go, string name, object value)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return false;
			bool any = Deliver(go, name, value);
			foreach (Transform ch in go.m_Transform.children.ToArray()) any |= Broadcast(ch.m_GameObject, name, value);
			return any;
		}
	}
}
