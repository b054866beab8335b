// Stand-in for Unity's UI (UnityEngine.UI): ScrollRect, which keeps the scroll position set on it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		[SerializeField] RectTransform m_Content;
		[SerializeField] float m_VerticalNormalizedPosition = 1f;

		public RectTransform content
		{
			get { return m_Content; }
			set { m_Content = value; }
		}

		public float verticalNormalizedPosition
		{
			get { return m_VerticalNormalizedPosition; }
			set { m_VerticalNormalizedPosition = value; }
		}
	}
}
