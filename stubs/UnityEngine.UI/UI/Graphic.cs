// Stand-in for Unity's UI (UnityEngine.UI): the drawable base types and Image.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		/// <summary>
		/// Setting the color only stores it in this stub; Unity's Graphic also marks the mesh for
		/// rebuild when the value changes.
		/// </summary>
		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual bool raycastTarget
		{
			get { return m_RaycastTarget; }
			set { m_RaycastTarget = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] Sprite m_Sprite;

		public Sprite sprite
		{
			get { return m_Sprite; }
			set { m_Sprite = value; }
		}
	}
}
