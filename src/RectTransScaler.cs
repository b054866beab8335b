using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the card collection (the ScrollRect whose content PlaceCardSets fills) so that the
/// row of a given class comes into view.
/// </summary>
public class RectTransScaler : MonoBehaviour
{
	/// <summary>
	/// The collection's scroll view, scrolling the PlaceCardSets rect.
	/// </summary>
	public ScrollRect scrollRect;

	/// <summary>
	/// Room left above the row, in content units, so the row does not touch the top edge.
	/// </summary>
	public float topMargin = 70f;

	static private RectTransScaler _instance;
	static public RectTransScaler Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(RectTransScaler)) as RectTransScaler;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Rows sit at negative y going down from the content top (PlaceCardSets), so a row's distance
	/// from the top over the scrollable height gives the position; 1 is the top. A class without
	/// a row leaves the scroll where it is.
	/// </summary>
	public void FindClassSetWithId(int classId)
	{
		if (PlaceCardSets.cardSetList == null)
		{
			return;
		}
		CardSet row = null;
		foreach (CardSet set in PlaceCardSets.cardSetList)
		{
			if (set != null && set.characterClass == classId)
			{
				row = set;
				break;
			}
		}
		if (row == null)
		{
			return;
		}

		// The rows are children of PlaceCardSets, which sizes its own rect to hold them.
		RectTransform content = PlaceCardSets.Instance.GetComponent<RectTransform>();
		RectTransform viewport = scrollRect.GetComponent<RectTransform>();
		float scrollable = content.sizeDelta.y - viewport.rect.height;
		if (scrollable <= 0f)
		{
			scrollRect.verticalNormalizedPosition = 1f;
			return;
		}
		float fromTop = -row.transform.localPosition.y - topMargin;
		scrollRect.verticalNormalizedPosition = Mathf.Clamp01(1f - fromTop / scrollable);
	}
}
