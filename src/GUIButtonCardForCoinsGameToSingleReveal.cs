/*
 * Matches the button's interactable state to CoinBank.BuyCardForCoinsPossible every frame. A click
 * while that holds asks ScenesManager to go from the game screen to the single-card reveal.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonCardForCoinsGameToSingleReveal : MonoBehaviour, IPointerClickHandler {

	private Button myButton;
	private bool purchaseAvailable;
	bool lastPurchaseState = true;

	public void OnPointerClick(PointerEventData eventData){
		// The click is gated by the polled flag rather than by the Button component.
		if (purchaseAvailable)ScenesManager.Instance.GameToSingleCardReveal();
	}

	void Start(){
		myButton = this.GetComponent<Button>();
	}

	void Update(){
		
		if(CoinBank.Instance.BuyCardForCoinsPossible()){
			
			if(!purchaseAvailable){
				purchaseAvailable = true;
			}
		}else{
			
			if(purchaseAvailable){
				purchaseAvailable = false;
			}
		}
		
		if(myButton.interactable != purchaseAvailable){
			myButton.interactable = purchaseAvailable;
		}
		
		
	}

}
