/*
 * Forwards UI pointer clicks on this object to the assigned bubble manager's BubbleClicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class SpeechBubbleClick : MonoBehaviour, IPointerClickHandler {

    public InGameBubbleManager bubbleManager;

	public virtual void OnPointerClick(PointerEventData eventData) {
      bubbleManager.BubbleClicked();
    }

}
