/*
 * On click, reports the continue skip to analytics, then tells Control to skip the continue.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIButtonContinueCancel : MonoBehaviour,IPointerClickHandler {

	 public virtual  void OnPointerClick (PointerEventData eventData)
    	{
    		AnalyticsManager.Instance.ContinueButtonSkip();
			Control.Instance.SkipContinue ();
		}
}
