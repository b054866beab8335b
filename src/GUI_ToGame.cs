/*
 * Starts the game scene through ScenesManager when this element is tapped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToGame : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		ScenesManager.Instance.ToGame();		
	}
}
