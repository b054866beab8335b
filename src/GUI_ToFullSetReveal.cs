/*
 * Opens the full set reveal scene through ScenesManager when this element is tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToFullSetReveal : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		ScenesManager.Instance.ToFullSetReveal();
	}
}
