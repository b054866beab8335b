// Stand-in for the Unity engine (UnityEngine): colliders, all treated as world axis-aligned boxes.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;
		[SerializeField] PhysicMaterial m_Material;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
		/// <summary>
		/// material hands back the same object as sharedMaterial, unlike Unity, where reading
		/// material gives the collider its own copy of a shared material.
		/// </summary>
		public PhysicMaterial material { get { return m_Material; } set { m_Material = value; } }
		public PhysicMaterial sharedMaterial { get { return m_Material; } set { m_Material = value; } }

		/// <summary>The Rigidbody on this object or the nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}

		/// <summary>World axis-aligned box around the transformed shape.</summary>
		public Bounds bounds => WorldBounds();

		internal virtual Bounds WorldBounds()
		{
			Vector3 c, e;
			LocalBox(out c, out e);
			Transform t = transform;
			var b = new Bounds(t.TransformPoint(c - e), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(t.TransformPoint(c + new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z)));
			return b;
		}

		/// <summary>Centre and half-extents of the shape in local space.</summary>
		internal virtual void LocalBox(out Vector3 center, out Vector3 extents)
		{
			center = Vector3.zero;
			extents = Vector3.one * 0.5f;
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		internal override void LocalBox(out Vector3 c, out Vector3 e)
		{
			c = m_Center;
			e = new Vector3(Math.Abs(m_Size.x), Math.Abs(m_Size.y), Math.Abs(m_Size.z)) * 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }

		// A sphere stays a sphere: its radius scales with the largest axis of the object's scale.
		internal override Bounds WorldBounds()
		{
			Vector3 s = transform.lossyScale;
			float r = Math.Abs(m_Radius) * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			return new Bounds(transform.TransformPoint(m_Center), new Vector3(r, r, r) * 2f);
		}
	}

	public class CapsuleCollider : Collider
	{
		[SerializeField] Vector3 m_Center;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_Height = 2f;
		[SerializeField] int m_Direction = 1;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public float radius { get { return m_Radius; } set { m_Radius = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
		/// <summary>Axis of the capsule: 0 = X, 1 = Y, 2 = Z.</summary>
		public int direction { get { return m_Direction; } set { m_Direction = value; } }

		internal override void LocalBox(out Vector3 c, out Vector3 e)
		{
			float r = Math.Abs(m_Radius);
			c = m_Center;
			e = new Vector3(r, r, r);
			e[m_Direction] = Math.Max(Math.Abs(m_Height) * 0.5f, r);
		}
	}
}
