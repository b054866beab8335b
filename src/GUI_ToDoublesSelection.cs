/*
 * Opens the doubles selection scene through ScenesManager when this element is tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToDoublesSelection : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		ScenesManager.Instance.ToDoublesSelection();
	}
}
