/*
 * Lets the player spend coins to continue. The button follows CoinBank.ContinuePossible every
 * frame, and a click while that holds runs three steps.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonContinueForCoins : MonoBehaviour, IPointerClickHandler {

	private Button myButton;
	private bool purchaseAvailable;
	bool lastPurchaseState = true;

	public void OnPointerClick(PointerEventData eventData){
		if (purchaseAvailable){
			// The coins are taken first, then the continue is reported to analytics, then Control
			// resumes play.
			CoinBank.Instance.BuyContinue();
			AnalyticsManager.Instance.ContinueCoins();
			Control.Instance.DoContinue();
		}
	}

	void Start(){
		myButton = this.GetComponent<Button>();
	}

	void Update(){
		
		if(CoinBank.Instance.ContinuePossible()){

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
