// Stand-in for the Unity engine (UnityEngine): rigid bodies, moved by the plain simulation in Physics.
using System;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		[SerializeField] float m_Mass = 1f;
		[SerializeField] float m_Drag;
		[SerializeField] float m_AngularDrag = 0.05f;
		[SerializeField] bool m_UseGravity = true;
		[SerializeField] bool m_IsKinematic;
		[SerializeField] RigidbodyInterpolation m_Interpolate;
		[SerializeField] RigidbodyConstraints m_Constraints;

		[NonSerialized] Vector3 m_Velocity, m_AngularVelocity;
		[NonSerialized] internal Vector3 pendingForce, pendingAcceleration, pendingImpulse, pendingVelocityChange;
		[NonSerialized] Vector3 m_CenterOfMass;
		[NonSerialized] bool m_CenterOfMassSet;

		const float MaxAngularVelocity = 7f; // the engine's default limit, rad/s

		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
		public float mass { get { return m_Mass; } set { m_Mass = Math.Max(value, 1e-7f); } }
		public float drag { get { return m_Drag; } set { m_Drag = value; } }
		public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = value; } }
		public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
		/// <summary>
		/// Stored only: Integrate never reads it, so transforms are not smoothed between steps as
		/// in Unity.
		/// </summary>
		public RigidbodyInterpolation interpolation { get { return m_Interpolate; } set { m_Interpolate = value; } }
		public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		/// <summary>Local-space centre of mass: set by hand, or the centre of the attached colliders.</summary>
		public Vector3 centerOfMass
		{
			get { return m_CenterOfMassSet ? m_CenterOfMass : ComputedCenterOfMass(); }
			set { m_CenterOfMass = value; m_CenterOfMassSet = true; }
		}
		public void ResetCenterOfMass() { m_CenterOfMassSet = false; }

		/// <summary>
		/// Uses the centre of the box enclosing the attached colliders' bounds, where Unity derives
		/// it from the colliders' shapes.
		/// </summary>
		Vector3 ComputedCenterOfMass()
		{
			bool any = false;
			Bounds all = default(Bounds);
			foreach (Collider c in GetComponentsInChildren<Collider>())
			{
				if (c.attachedRigidbody != this) continue;
				if (!any) { all = c.bounds; any = true; }
				else all.Encapsulate(c.bounds);
			}
			return any ? transform.InverseTransformPoint(all.center) : Vector3.zero;
		}

		/// <summary>
		/// Both moves apply to the transform at once, while Unity carries them out during the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			switch (mode)
			{
				case ForceMode.Force: pendingForce += force; break;
				case ForceMode.Acceleration: pendingAcceleration += force; break;
				case ForceMode.Impulse: pendingImpulse += force; break;
				case ForceMode.VelocityChange: pendingVelocityChange += force; break;
			}
		}
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }

		/// <summary>Linear part only: the plain simulation has no torque from off-centre forces.</summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { AddForce(force, mode); }

		internal bool Frozen(int axis) => ((int)m_Constraints & ((int)RigidbodyConstraints.FreezePositionX << axis)) != 0;
		internal bool RotationFrozen(int axis) => ((int)m_Constraints & ((int)RigidbodyConstraints.FreezeRotationX << axis)) != 0;

		// One fixed step of motion: forces, gravity, drag, constraints, then position and rotation.
		internal void Integrate(float dt, Vector3 gravity)
		{
			if (m_IsKinematic)
			{
				ClearForces();
				return;
			}
			Vector3 v = m_Velocity + (pendingForce / m_Mass + pendingAcceleration) * dt + pendingImpulse / m_Mass + pendingVelocityChange;
			ClearForces();
			if (m_UseGravity) v += gravity * dt;
			v *= Mathf.Clamp01(1f - m_Drag * dt);
			Vector3 w = m_AngularVelocity * Mathf.Clamp01(1f - m_AngularDrag * dt);
			for (int i = 0; i < 3; i++)
			{
				if (Frozen(i)) v[i] = 0f;
				if (RotationFrozen(i)) w[i] = 0f;
			}
			if (w.magnitude > MaxAngularVelocity) w = w.normalized * MaxAngularVelocity;
			m_Velocity = v;
			m_AngularVelocity = w;
			if (v.sqrMagnitude > 0f) transform.position += v * dt;
			float angle = w.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0f) transform.rotation = Quaternion.AngleAxis(angle, w) * transform.rotation;
		}

		void ClearForces() { pendingForce = pendingAcceleration = pendingImpulse = pendingVelocityChange = Vector3.zero; }
	}
}
