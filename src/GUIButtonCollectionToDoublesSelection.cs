/*
 * Enables the button only while CharacterBank reports both a possible doubles trade-in and an
 * available new card, rechecked every frame. A click while both hold moves from the collection
 * screen to doubles selection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonCollectionToDoublesSelection : MonoBehaviour, IPointerClickHandler {

	private Button myButton;
	private bool doublesAvailable;
	public void OnPointerClick(PointerEventData eventData){
		if (doublesAvailable) ScenesManager.Instance.CollectionToDoublesSelect();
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
		
		// The state is assigned only when it differs, so an unchanged frame writes nothing.
		if(myButton.interactable != doublesAvailable){
			myButton.interactable = doublesAvailable;
		}
		
		
	}

}
