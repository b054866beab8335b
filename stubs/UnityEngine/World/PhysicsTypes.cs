// Stand-in for the Unity engine (UnityEngine): physics value types, enums and the physic material.
using System;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }

	public class PhysicMaterial : Object
	{
		public float bounciness;
		public float dynamicFriction = 0.6f;
		/// <summary>
		/// Stored only: the stub simulation never reads staticFriction, while Unity uses it for
		/// contacts at rest.
		/// </summary>
		public float staticFriction = 0.6f;
		public PhysicMaterialCombine bounceCombine = PhysicMaterialCombine.Average;
		public PhysicMaterialCombine frictionCombine = PhysicMaterialCombine.Average;

		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }

		internal static float Combine(PhysicMaterialCombine mode, float a, float b)
		{
			switch (mode)
			{
				case PhysicMaterialCombine.Minimum: return Math.Min(a, b);
				case PhysicMaterialCombine.Maximum: return Math.Max(a, b);
				case PhysicMaterialCombine.Multiply: return a * b;
				default: return (a + b) * 0.5f;
			}
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point, m_Normal;
		internal float m_Distance;

		public Collider collider => m_Collider;
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Rigidbody rigidbody => m_Collider != null ? m_Collider.attachedRigidbody : null;
		public Transform transform
		{
			get
			{
				Rigidbody rb = rigidbody;
				if (rb != null) return rb.transform;
				return m_Collider != null ? m_Collider.transform : null;
			}
		}
	}

	/// <summary>What OnCollisionEnter/Stay/Exit receive: the other side of the contact.</summary>
	public class Collision
	{
		internal Collider m_Collider;
		internal Rigidbody m_Rigidbody;
		internal Vector3 m_RelativeVelocity;

		public Collider collider => m_Collider;
		public Rigidbody rigidbody => m_Rigidbody;
		public Vector3 relativeVelocity => m_RelativeVelocity;
		public Transform transform => m_Rigidbody != null ? m_Rigidbody.transform : m_Collider != null ? m_Collider.transform : null;
		public GameObject gameObject => m_Rigidbody != null ? m_Rigidbody.gameObject : m_Collider != null ? m_Collider.gameObject : null;
	}
}
