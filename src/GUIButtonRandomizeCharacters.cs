/*
 * A click clears the last characters saved in Persistence and then asks Control to respawn the
 * players, with no availability check.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonRandomizeCharacters : MonoBehaviour, IPointerClickHandler {

	private Button myButton;
	private bool purchaseAvailable;
	bool lastPurchaseState = true;

	public void OnPointerClick(PointerEventData eventData){
		Persistence.Instance.DeleteLastCharacters();
		Control.Instance.RespawnPlayers();
	}

}
