/*
 * Runs a reveal screen that shows one card. At the transition midpoint it becomes the active GUI,
 * resets time scales, hides the result elements, shows the start elements and spawns one card at
 * the Attach2 anchor. The card's type comes from the static RevealMode. RevealControl on the card
 * calls OnRealTurnDone, which broadcasts ForceShowRevealBubble to the children, and then calls
 * CardRevealEnd, which shows the result elements.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class GUIRevealSceneNoDouble : MonoBehaviour
{
	
	public GameObject[] guiElements;
	public GameObject[] guiElementsStart;
	public GameObject revealCardPrefab;
	
	public enum Mode {noDupe, awarded};
	/// <summary>
	/// InstantiateCard reads this each time a card is spawned. Because it is static, the choice
	/// carries over between activations until it is changed.
	/// </summary>
	public static Mode RevealMode = Mode.noDupe;
	
	private List<GameObject> cards;
	private GameObject go;
	
	private static GUIRevealSceneNoDouble _instance;
	public static GUIRevealSceneNoDouble Instance {
		get {
			if (_instance == null) {
				// The scene is searched on first access. A null result is not cached, so every
				// later access searches again.
				_instance = FindObjectOfType(typeof(GUIRevealSceneNoDouble)) as GUIRevealSceneNoDouble;
			}
			return _instance;
		}
	}
	private Vector3 startPos;
	
	void Start (){
		
	}
	//===============================================================================================
	
	public void TransitionCallback(string action) {
		// Only the midpoint of the incoming transition is handled; all other actions are ignored.
		switch (action) {
		case "transitionMidIn":
			ActivateGui();
			break;
		default:
			break;
		}
	}
	//============================================================================
	public void OnRealTurnDone(){
		BroadcastMessage ("ForceShowRevealBubble", SendMessageOptions.DontRequireReceiver);
	} 
	//============================================================================
	
	
	
	public void OnDoneTurn(){
	}
	//============================================================================
	private void ActivateGui(){
		ScenesManager.activeGUI = gameObject;
		Persistence.Instance.SetTimeScales(1);
		// The result elements stay hidden until CardRevealEnd turns them back on.
		SetGameObjects(guiElements,false);
		SetGameObjects(guiElementsStart,true);
		CreateCards ();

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
		// Destroys the cards from an earlier activation before the list is replaced, so
		// re-entering the scene doesn't stack cards.
		CleanCards ();
		cards = new List<GameObject>();
		InstantiateCard (2);
		SoundManager.Instance.BeatPlay ("unlock03");

	}
	//============================================================================
	private void InstantiateCard(int which){
		
		go = Instantiate (revealCardPrefab);
		cards.Add (go);
		// The RevealCard component sits on the prefab's first child. cardType is set here, before
		// that card's Start calls InitCard, which branches on it.
		RevealCard rc = go.transform.GetChild(0).GetComponent<RevealCard>();
		if (RevealMode == Mode.awarded){
			rc.cardType = RevealCard.CardType.awarded;
		}
		if (RevealMode == Mode.noDupe){
			rc.cardType = RevealCard.CardType.noDupe;
		}
		// With worldPositionStays false, the card keeps its prefab-local layout under this object.
		// Its world position is then overwritten with the anchor's position.
		go.transform.SetParent (transform, false);
		startPos = transform.Find ("Attach"+which).position;
		go.transform.position = startPos;

	}
	//============================================================================
	public void ClaimRewardPress(){
		PresentsBank.Instance.ClaimPresent ();
	}
	//============================================================================
	public void CardRevealEnd(){
		SetGameObjects(guiElements,true);
	}
	//============================================================================	
	private void SetGameObjects(GameObject[] which, bool md){
		foreach (GameObject go in which) {
			go.SetActive (md);
		}
	}
	
	
}
