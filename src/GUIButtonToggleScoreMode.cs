/*
 * A click toggles Control's score mode and then tells the bubble-tips manager that the mode
 * changed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonToggleScoreMode : MonoBehaviour, IPointerClickHandler {

	private Button myButton;
	public void OnPointerClick(PointerEventData eventData){
		Control.Instance.ToggleScoreMode();
		GUI_BubbleTipsManager.Instance.ModeChangeButtonClick();
	}
}
