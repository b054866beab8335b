/*
 * Closes the card collection's detail panel when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_Button_CloseDetail : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	public virtual void OnPointerClick(PointerEventData eventData)
	{
		GuiCardCollection.Instance.SetDetailPanel(false);
	}
}
