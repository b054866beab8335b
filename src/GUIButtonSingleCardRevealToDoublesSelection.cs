/*
 * Enables the button only while CharacterBank reports both a possible doubles trade-in and an
 * available new card, checked every frame. A click while both hold leaves the single-card reveal
 * for doubles selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonSingleCardRevealToDoublesSelection : MonoBehaviour, IPointerClickHandler {

	private Button myButton;
	private bool doublesAvailable;
	public void OnPointerClick(PointerEventData eventData){
		if (doublesAvailable) ScenesManager.Instance.SingleCardRevealToDoublesSelect();
	}

	void Start(){
		myButton = this.GetComponent<Button>();
	}

	void Update(){
		
		if(CharacterBank.Instance.DoublesTradeInPossible() && CharacterBank.Instance.NewCardAvailable()){
			
			if(!doublesAvailable){
				doublesAvailable = true;
			}
		}else{
			
			if(doublesAvailable){
				doublesAvailable = false;
			}
		}
		
		if(myButton.interactable != doublesAvailable){
			myButton.interactable = doublesAvailable;
		}
		
		
	}

}
