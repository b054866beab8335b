/*
 * Triggers the global back navigation on a click or on the Escape key. Escape is ignored while a
 * transition is running, so a transition is never interrupted.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_GlobalBack : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	public virtual void OnPointerClick(PointerEventData eventData)
	{
		ScenesManager.Instance.GlobalBack();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && !TransitionManager.Instance.IsTransitioning())
		{
			ScenesManager.Instance.GlobalBack();
		}
	}
}
