/*
 * Keeps the button's interactable state matched to CoinBank.BuyCardForCoinsPossible, checked every
 * frame. A click records where the purchase came from and, while buying is possible, moves from
 * the collection screen to the single-card reveal.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonCardForCoinsCollectionToSingleReveal : MonoBehaviour, IPointerClickHandler {

	private Button myButton;
	private bool purchaseAvailable;
	bool lastPurchaseState = true;
	public CharacterBank.bpurchaseSourceLocation sourceLocation;

	public void OnPointerClick(PointerEventData eventData){
		// The source is stored before the availability check, so it is recorded even when the
		// click is then ignored.
		CharacterBank.Instance.currentPurchaseSourceLocation = sourceLocation ;
		if (purchaseAvailable)ScenesManager.Instance.CollectionToSingleCardReveal();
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
