/*
 * On tap, can hide itself, sets the pachinko force mode to setComplete, then opens the pachinko
 * scene.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToPachinko : MonoBehaviour, IPointerClickHandler
{
	public bool hideAfterPress;

	public void OnPointerClick( PointerEventData eventData )
	{
		if (hideAfterPress == true)
			gameObject.SetActive(false);

		// Set before the scene change is requested.
		PachinkoController.FORCEMODE = PachinkoController.Pachinko.setComplete;
		ScenesManager.Instance.ToPachinko();
	}
}
