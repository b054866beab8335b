// Stand-in for the Unity engine (UnityEngine): renderers keep their materials and settings; nothing is drawn.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = new Material[0];
		[SerializeField] bool m_ReceiveShadows = true;
		[SerializeField] string m_SortingLayerName = "Default";
		[SerializeField] int m_SortingOrder;
		[NonSerialized] Material[] m_Owned; // per-renderer copies made by .material/.materials

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool receiveShadows { get { return m_ReceiveShadows; } set { m_ReceiveShadows = value; } }
		public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value; } }
		public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set
			{
				if (m_Materials.Length == 0) m_Materials = new Material[1];
				m_Materials[0] = value;
			}
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; }
		}

		/// <summary>This renderer's own copy of its first material, made on first use (like the engine).</summary>
		public Material material
		{
			get { return Owned(0); }
			set { sharedMaterial = value; }
		}

		public Material[] materials
		{
			get
			{
				var r = new Material[m_Materials.Length];
				for (int i = 0; i < r.Length; i++) r[i] = Owned(i);
				return r;
			}
			set { sharedMaterials = value; }
		}

		Material Owned(int i)
		{
			if (i >= m_Materials.Length || m_Materials[i] == null) return null;
			if (m_Owned == null || m_Owned.Length != m_Materials.Length) Array.Resize(ref m_Owned, m_Materials.Length);
			if (m_Owned[i] == null || !ReferenceEquals(m_Owned[i], m_Materials[i]))
			{
				var copy = new Material(m_Materials[i]);
				copy.name = m_Materials[i].name + " (Instance)";
				m_Materials[i] = copy;
				m_Owned[i] = copy;
			}
			return m_Materials[i];
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Color color { get { return m_Color; } set { m_Color = value; } }
	}
}
