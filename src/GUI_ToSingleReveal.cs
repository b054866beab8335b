/*
 * Opens the single reveal scene through ScenesManager when this element is tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToSingleReveal : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		ScenesManager.Instance.ToSingleReveal();
	}
}
