/*
 * Runs a reveal screen that offers three cards, of which the player picks one. At the transition
 * midpoint it hides the hint and flash, sets game gravity, broadcasts CoinSpawn, becomes the
 * active GUI and spawns cards at Attach1 to Attach3. At the outgoing midpoint it broadcasts
 * CoinDespawn. RevealControl calls CardSelected when a card is bought, then OnRealTurnDone and
 * CardRevealEnd as the turn finishes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class GUISingleRevealScene : MonoBehaviour
{
	
	public GameObject[] guiElements;
	public GameObject[] guiElementsStart;
	public GameObject revealCardPrefab;
	public GameObject revealFirstCardPrefab;
	public DOTweenAnimation flashAni;
	public GameObject detailHint;
	
	private List<GameObject> cards;
	private GameObject go;
	
	private static GUISingleRevealScene _instance;
	public static GUISingleRevealScene Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(GUISingleRevealScene)) as GUISingleRevealScene;
			}
			return _instance;
		}
	}
	private Vector3 startPos;
	
	public void TransitionCallback(string action) {
		switch (action) {
		case "transitionMidOut":
			GuiOut ();
			break;
		case "transitionMidIn":
			ActivateGui();
			break;
		default:
			break;
		}
	}
	
	private void Awake(){
		// Hidden at load. In this class, only OnRealTurnDone shows it.
		detailHint.SetActive (false);
	}
	
	private void GuiOut(){
		BroadcastMessage("CoinDespawn",SendMessageOptions.DontRequireReceiver);

	}
	//============================================================================
	private void ActivateGui(){
		detailHint.SetActive (false);
		Control.SetGameGravity();
		flashAni.gameObject.SetActive(false);
		BroadcastMessage("CoinSpawn",SendMessageOptions.DontRequireReceiver);
		ScenesManager.activeGUI = gameObject;
		Persistence.Instance.SetTimeScales(1);
		SetGameObjects(guiElements,false);
		SetGameObjects(guiElementsStart,true);
		CreateCards ();

	}
	
	
	
	//============================================================================
	public void OnRealTurnDone(){

			BroadcastMessage ("StopSpawning", SendMessageOptions.DontRequireReceiver);
			BroadcastMessage ("ShowRevealBubble", SendMessageOptions.DontRequireReceiver);
			// The hint is shown only while the card-set overlay has not been shown.
			if (!OverlayOptionsManager.cardsetOverlayShown){
			detailHint.SetActive (true);

				// An index past the child count puts the hint last among its siblings, so it draws
				// above the other UI.
				detailHint.transform.SetSiblingIndex(100);
			// Restarts the hint's tween animations each time it appears.
			detailHint.BroadcastMessage("DORestart",false,SendMessageOptions.DontRequireReceiver);

		}
	} 
	//============================================================================
	
	
	
	public void OnDoneTurn(){
	}
	//============================================================================
	private void CleanCards(){
		if (cards==null)
			return;
		foreach (GameObject card in cards) {
			if (card!=null)
				Destroy(card);
		}
		
	}
	//============================================================================	
	private void CreateCards(){
		CleanCards ();
		cards = new List<GameObject>();
		InstantiateCard (1);
		InstantiateCard (2);
		InstantiateCard (3);
		SoundManager.Instance.BeatPlay ("unlock03");

	}
	//============================================================================
	private void InstantiateCard(int which){
		
		// Until a coin card has been revealed, every slot uses the first-card prefab.
		if (OptionsManager.anyCoinCardRevealed) {
			go = Instantiate (revealCardPrefab);
		}else{
			go = Instantiate (revealFirstCardPrefab);
		}
		cards.Add (go);
		go.transform.SetParent (transform, false);
		startPos = transform.Find ("Attach"+which).position;
		go.transform.position = startPos;

		// From() makes each card start 1000 units lower and move up to its anchor. The delays step
		// by 0.03 s per slot, so slot 1 starts at 0.23 s and slot 3 at 0.29 s.
		go.transform.DOLocalMove (go.transform.localPosition+new Vector3 (0, -1000, 0), .4f).From().SetEase(Ease.OutExpo).SetDelay (.2f+which*.03f);
	}
	//============================================================================
	public void ClaimRewardPress(){
		PresentsBank.Instance.ClaimPresent ();
	}
	//============================================================================
	public void CardSelected(GameObject whichCard){
		flashAni.gameObject.SetActive (true);
		flashAni.DORestart (false);
		SoundManager.Instance.BeatPlay ("endSmall02");
		SetGameObjects(guiElementsStart,false);
		foreach (GameObject card in cards){
			// Each card other than the chosen one is marked for removal and dropped 1000 units
			// over 0.2 s, after a delay from GRND.Range(0, .11f), so the cards fall out of step.
			if (whichCard != card){

				// The RevealControl sits on the card's child named RevealCard, not on the root
				// object that is stored in cards.
				card.transform.FindChild("RevealCard").GetComponent<RevealControl>().SetRemoveState();

				card.transform.DOLocalMove (card.transform.localPosition+new Vector3 (0, -1000, 0), .2f).SetEase(Ease.InExpo).SetDelay (GRND.Range(0,.11f));

			}
		}
	}
	//============================================================================
	public void CardRevealEnd(){
		SetGameObjects(guiElements,true);
		
	}
	//============================================================================	
	private void SetGameObjects(GameObject[] which, bool md){
		foreach (GameObject go in which) {
			go.SetActive (md);
			// Each element is also sent Activated after its active state changes; no receiver is
			// required.
			go.SendMessage("Activated",SendMessageOptions.DontRequireReceiver);

		}
	}
}
