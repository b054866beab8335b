// Stand-in for the Unity engine (UnityEngine): plain physics (gravity, integration, box overlaps, raycasts).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 1 << 2;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = ~0;

		static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
		const float ContactOffset = 0.01f;   // solids closer than this are in contact
		const float BounceThreshold = 2f;    // slower contacts do not bounce

		public static Vector3 gravity = DefaultGravity;
		public static bool queriesHitTriggers = true;

		// the project's layer collision matrix (a project setting like the layer names: kept across resets)
		static readonly uint[] ignoredLayers = new uint[32];

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore) { ignoredLayers[layer1] |= 1u << layer2; ignoredLayers[layer2] |= 1u << layer1; }
			else { ignoredLayers[layer1] &= ~(1u << layer2); ignoredLayers[layer2] &= ~(1u << layer1); }
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) => (ignoredLayers[layer1] & (1u << layer2)) != 0;

		struct Pair { public Collider a, b; public bool trigger; }
		static Dictionary<long, Pair> contacts = new Dictionary<long, Pair>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook()
		{
			EngineHooks.FixedStep += Simulate;
			EngineHooks.Reset += () => { gravity = DefaultGravity; queriesHitTriggers = true; contacts.Clear(); };
		}

		// ---- raycasts ----

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			return Cast(origin, direction, out hitInfo, maxDistance, layerMask);
		}

		static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = default(RaycastHit);
			direction = direction.normalized;
			if (direction == Vector3.zero) return false;
			bool found = false;
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (c.isTrigger && !queriesHitTriggers) || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				float dist;
				int axis;
				// The ray is tested against each collider's axis-aligned bounds, not its real
				// shape as in Unity, so spheres, capsules and rotated boxes are hit at their
				// enclosing box.
				if (!RayBox(c.bounds, origin, direction, out dist, out axis) || dist > maxDistance) continue;
				if (found && dist >= hitInfo.m_Distance) continue;
				found = true;
				hitInfo.m_Collider = c;
				hitInfo.m_Distance = dist;
				hitInfo.m_Point = origin + direction * dist;
				var n = Vector3.zero;
				// The normal is always the face normal of that box along one world axis, not the
				// surface normal Unity reports.
				n[axis] = direction[axis] > 0f ? -1f : 1f;
				hitInfo.m_Normal = n;
			}
			return found;
		}

		// Slab test; like the engine, a ray that starts inside a box does not hit it.
		static bool RayBox(Bounds b, Vector3 o, Vector3 d, out float dist, out int axis)
		{
			dist = 0f;
			axis = -1;
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			Vector3 lo = b.min, hi = b.max;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tMin) { tMin = t1; axis = i; }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			if (axis < 0 || tMin < 0f) return false;
			dist = tMin;
			return true;
		}

		// ---- simulation ----

		struct Event { public string message; public Collider a, b; public bool trigger; public Vector3 relative; }

		static void Simulate(float dt)
		{
			foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Integrate(dt, gravity);

			var colliders = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) if (c.enabled) colliders.Add(c);
			int n = colliders.Count;
			var box = new Bounds[n];
			var owner = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				box[i] = colliders[i].bounds;
				owner[i] = colliders[i].attachedRigidbody;
			}

			var now = new Dictionary<long, Pair>();
			var events = new List<Event>();
			for (int i = 0; i < n; i++)
			{
				if (owner[i] == null) continue;
				for (int j = 0; j < n; j++)
				{
					if (j == i || (owner[j] != null && j < i) || owner[j] == owner[i]) continue;
					Collider a = colliders[i], b = colliders[j];
					if (GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					bool trigger = a.isTrigger || b.isTrigger;
					if (!trigger && !Dynamic(owner[i]) && !Dynamic(owner[j])) continue;
					// Contacts come only from overlapping axis-aligned bounds, where Unity tests
					// the colliders' actual shapes.
					if (!Overlaps(box[i], box[j], trigger ? 0f : ContactOffset)) continue;
					long key = Key(a, b);
					var pair = new Pair { a = a, b = b, trigger = trigger };
					now[key] = pair;
					Pair old;
					bool had = contacts.TryGetValue(key, out old);
					if (had && old.trigger != trigger) events.Add(Exit(old));
					Vector3 rel = Velocity(owner[j]) - Velocity(owner[i]);
					string phase = had && old.trigger == trigger ? "Stay" : "Enter";
					events.Add(new Event { message = (trigger ? "OnTrigger" : "OnCollision") + phase, a = a, b = b, trigger = trigger, relative = rel });
					if (!trigger) Resolve(i, j, box, owner, colliders);
				}
			}
			foreach (var kv in contacts)
			{
				if (now.ContainsKey(kv.Key)) continue;
				Pair p = kv.Value;
				if (Alive(p.a) && Alive(p.b)) events.Add(Exit(p));
			}
			contacts = now;

			foreach (Event e in events)
			{
				if (e.trigger)
				{
					Send(e.a, e.message, e.b);
					Send(e.b, e.message, e.a);
				}
				else
				{
					Rigidbody ra = e.a.attachedRigidbody, rb = e.b.attachedRigidbody;
					Send(e.a, e.message, new Collision { m_Collider = e.b, m_Rigidbody = rb, m_RelativeVelocity = e.relative });
					Send(e.b, e.message, new Collision { m_Collider = e.a, m_Rigidbody = ra, m_RelativeVelocity = -e.relative });
				}
			}
		}

		static Event Exit(Pair p) => new Event
		{
			message = p.trigger ? "OnTriggerExit" : "OnCollisionExit", a = p.a, b = p.b, trigger = p.trigger,
			relative = Velocity(p.b.attachedRigidbody) - Velocity(p.a.attachedRigidbody)
		};

		static bool Dynamic(Rigidbody rb) => rb != null && !rb.isKinematic;
		static Vector3 Velocity(Rigidbody rb) => rb != null ? rb.velocity : Vector3.zero;
		static bool Alive(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

		static long Key(Collider a, Collider b)
		{
			int x = a.GetInstanceID(), y = b.GetInstanceID();
			if (x > y) (x, y) = (y, x);
			return ((long)x << 32) | (uint)y;
		}

		static bool Overlaps(Bounds a, Bounds b, float margin)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			for (int k = 0; k < 3; k++)
				if (amin[k] > bmax[k] + margin || bmin[k] > amax[k] + margin) return false;
			return true;
		}

		static void Send(Collider c, string message, object arg)
		{
			if (c == null) return;
			GameObject go = c.gameObject;
			go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != go) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		// Pushes the dynamic side(s) out along the shallowest axis they may move on, by their masses, and stops their
		// motion into each other (bouncing or sliding as their materials say).
		static void Resolve(int i, int j, Bounds[] box, Rigidbody[] owner, List<Collider> colliders)
		{
			// Unlike Unity, the response is only a positional push and a velocity change along one
			// world axis; no rotation is ever induced.
			Rigidbody ri = Dynamic(owner[i]) ? owner[i] : null, rj = Dynamic(owner[j]) ? owner[j] : null;
			Vector3 imin = box[i].min, imax = box[i].max, jmin = box[j].min, jmax = box[j].max;
			int axis = -1;
			float depth = float.MaxValue;
			for (int k = 0; k < 3; k++)
			{
				float pen = Math.Min(imax[k], jmax[k]) - Math.Max(imin[k], jmin[k]);
				if (pen <= 0f) return; // touching only
				bool movable = (ri != null && !ri.Frozen(k)) || (rj != null && !rj.Frozen(k));
				if (movable && pen < depth) { depth = pen; axis = k; }
			}
			if (axis < 0) return;
			float side = box[i].center[axis] < box[j].center[axis] ? -1f : 1f; // direction that moves i away from j
			bool mi = ri != null && !ri.Frozen(axis), mj = rj != null && !rj.Frozen(axis);
			float share = mi && mj ? rj.mass / (ri.mass + rj.mass) : 1f; // i's part of the push: the lighter body gives way
			Collider ci = colliders[i], cj = colliders[j];
			PhysicMaterial pa = ci.sharedMaterial, pb = cj.sharedMaterial;
			// When the first collider has a material, its combine mode is used whatever the second
			// says, whereas Unity picks the mode of higher priority (Average, Minimum, Multiply,
			// Maximum).
			float bounce = pa == null && pb == null ? 0f : PhysicMaterial.Combine(pa != null ? pa.bounceCombine : pb.bounceCombine,
				pa != null ? pa.bounciness : 0f, pb != null ? pb.bounciness : 0f);
			// Only dynamic friction is applied here; Unity also applies static friction.
			float friction = PhysicMaterial.Combine(pa != null ? pa.frictionCombine : pb != null ? pb.frictionCombine : PhysicMaterialCombine.Average,
				pa != null ? pa.dynamicFriction : 0.6f, pb != null ? pb.dynamicFriction : 0.6f);
			if (mi) Push(ri, axis, side * depth * share, side, bounce, friction, box, owner);
			if (mj) Push(rj, axis, -side * depth * (mi ? 1f - share : 1f), -side, bounce, friction, box, owner);
		}

		static void Push(Rigidbody rb, int axis, float distance, float side, float bounce, float friction, Bounds[] box, Rigidbody[] owner)
		{
			var delta = Vector3.zero;
			delta[axis] = distance;
			rb.transform.position += delta;
			for (int k = 0; k < box.Length; k++)
				if (owner[k] == rb) box[k].center += delta;

			Vector3 v = rb.velocity;
			if (v[axis] * side >= 0f) return; // already moving apart
			float before = v[axis];
			v[axis] = Math.Abs(before) > BounceThreshold ? -before * bounce : 0f;
			float normalChange = Math.Abs(v[axis] - before);
			Vector3 tangent = v;
			tangent[axis] = 0f;
			float speed = tangent.magnitude;
			if (speed > 0f)
			{
				Vector3 slowed = tangent * (Math.Max(0f, speed - friction * normalChange) / speed);
				slowed[axis] = v[axis];
				v = slowed;
			}
			rb.velocity = v;
		}

	}
}
