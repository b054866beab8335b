// Stand-in for Unity's UI (UnityEngine.UI): GraphicRaycaster, hit-testing the Graphics under its canvas.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class GraphicRaycaster : BaseRaycaster
	{
		// Screen Space Overlay: a graphic's screen rectangle is its world position with its
		// sizeDelta and pivot scaled by lossyScale. Later in hierarchy order is drawn in front.
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			Graphic[] graphics = GetComponentsInChildren<Graphic>();
			for (int depth = graphics.Length - 1; depth >= 0; depth--)
			{
				Graphic g = graphics[depth];
				if (!g.isActiveAndEnabled || !g.raycastTarget || !Contains(g.rectTransform, eventData.position))
					continue;
				resultAppendList.Add(new RaycastResult
				{
					gameObject = g.gameObject,
					module = this,
					distance = 0f,
					index = resultAppendList.Count,
					depth = depth,
					screenPosition = eventData.position
				});
			}
		}

		static bool Contains(RectTransform rt, Vector2 point)
		{
			if (rt == null)
				return false;
			Vector3 pos = rt.position;
			Vector3 scale = rt.lossyScale;
			float w = rt.sizeDelta.x * scale.x, h = rt.sizeDelta.y * scale.y;
			float x0 = pos.x - rt.pivot.x * w, y0 = pos.y - rt.pivot.y * h;
			return point.x >= Mathf.Min(x0, x0 + w) && point.x <= Mathf.Max(x0, x0 + w)
				&& point.y >= Mathf.Min(y0, y0 + h) && point.y <= Mathf.Max(y0, y0 + h);
		}
	}
}
