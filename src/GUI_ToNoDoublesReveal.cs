/*
 * Opens the no-doubles reveal scene through ScenesManager when this element is tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToNoDoublesReveal : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		ScenesManager.Instance.ToNoDoublesReveal();
	}
}
