// Stand-in for the Unity engine (UnityEngine): the transform hierarchy and RectTransform data.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Vector3 m_LocalPosition;
		[NonSerialized] internal Quaternion m_LocalRotation = Quaternion.identity;
		[NonSerialized] internal Vector3 m_LocalScale = Vector3.one;
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		/// <summary>
		/// Scales are multiplied axis by axis and rotation is ignored at every level, unlike
		/// Unity's lossyScale, which takes it into account when a non-uniformly scaled parent is
		/// rotated relative to the child.
		/// </summary>
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? q : m_Parent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			q = Quaternion.Inverse(m_LocalRotation) * (q - m_LocalPosition);
			return new Vector3(Div(q.x, m_LocalScale.x), Div(q.y, m_LocalScale.y), Div(q.z, m_LocalScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public void LookAt(Transform target) { if (target != null) LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, worldUp);
		}
		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? TransformDirection(translation) : translation;
		}

		// Hierarchy
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent) return;
			for (Transform t = parent; t != null; t = t.m_Parent)
				if (t == this) { Debug.LogError("Cannot make " + name + " a child of its own descendant."); return; }
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			SceneData oldScene = root.m_GameObject.scene;
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = parent;
			if (parent != null) parent.children.Add(this);
			m_GameObject.scene = parent != null ? parent.root.m_GameObject.scene : oldScene;
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = parent == null ? Vector3.one : parent.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.version++;
			Engine.RefreshTree(m_GameObject);
		}
		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}
		public int childCount => children.Count;
		[Obsolete] public int GetChildCount() => children.Count;
		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform ch in t.children) if (ch.m_GameObject.name == part) { next = ch; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		[Obsolete] public Transform FindChild(string name) => Find(name);

		/// <summary>
		/// A root transform reports 0 here, and SetSiblingIndex on a root does nothing, whereas
		/// Unity orders root objects within their scene.
		/// </summary>
		public int GetSiblingIndex() => m_Parent == null ? 0 : m_Parent.children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			if (m_Parent == null) return;
			List<Transform> list = m_Parent.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}
	}

	public sealed class RectTransform : Transform
	{
		[NonSerialized] internal Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);
		[NonSerialized] internal Vector2 m_SizeDelta = new Vector2(100f, 100f), m_Pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform() { }

		public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
		public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
		public Vector2 pivot { get { return m_Pivot; } set { m_Pivot = value; } }
		public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
		public Vector2 anchoredPosition
		{
			// Read straight from the local position, ignoring the anchors and the parent rectangle
			// that Unity uses to place the pivot relative to the anchor reference point.
			get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
			set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
		}
		public Vector3 anchoredPosition3D { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		/// <summary>
		/// Size comes from sizeDelta alone, whereas Unity adds the parent's size times (anchorMax −
		/// anchorMin), so the two agree only when anchorMin equals anchorMax, as with the default
		/// 0.5, 0.5.
		/// </summary>
		public Rect rect => new Rect(-m_Pivot.x * m_SizeDelta.x, -m_Pivot.y * m_SizeDelta.y, m_SizeDelta.x, m_SizeDelta.y);

		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot); }
			set
			{
				Vector2 offset = value - offsetMin;
				m_SizeDelta -= offset;
				anchoredPosition += Vector2.Scale(offset, Vector2.one - m_Pivot);
			}
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot); }
			set
			{
				Vector2 offset = value - offsetMax;
				m_SizeDelta += offset;
				anchoredPosition += Vector2.Scale(offset, m_Pivot);
			}
		}
	}
}
