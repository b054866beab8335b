/*
 * A click on this object asks NavigationFunctions to reload the game.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUIButtonReload : MonoBehaviour, IPointerClickHandler {

	public void OnPointerClick(PointerEventData eventData){
        NavigationFunctions.Instance.ReloadGame();
	}
}
