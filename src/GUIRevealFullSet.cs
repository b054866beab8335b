/*
 * Shows a four-card reveal of the last bought card set. On transitionMidIn it destroys the old
 * cards, resets the UI and spawns cards for attach points 4 down to 1, 0.45 s apart, each parented
 * under its attach point. OnDoneTurn counts finished turns and shows a reveal bubble on the card
 * chosen by bubbleCard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class GUIRevealFullSet : MonoBehaviour {
	public GameObject[] guiElements, guiElementsStart;
	public GameObject revealCardPrefab;
	public GameObject cardSet;
	private List<GameObject> cards;
	private GameObject go;
	private int cardsDone = 0;
	public int currentClass;
	/// <summary>
	/// Indexes cards, which are stored in spawn order, so index 0 is the card at attach point 4.
	/// With bubbleCard 1, the card at attach3 shows the bubble.
	/// </summary>
	private int bubbleCard;
	private Vector3 startPos;
	
	
	private static GUIRevealFullSet _instance = null;
	
	public static GUIRevealFullSet Instance{
		get{ 
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GUIRevealFullSet)) as GUIRevealFullSet;
			}
			return _instance;
		}
	}
	
	void Start () {
	}
	
	public void TransitionCallback(string action){
		switch(action){
		case "transitionMidOut":
			GuiOut();
			break;
		case "transitionMidIn":
			ActivateGui();
			break;
		}
	}

	void GuiOut(){
		this.BroadcastMessage("CoinDespawn", SendMessageOptions.DontRequireReceiver);
	}
	
	
	void ActivateGui(){
		this.BroadcastMessage("CoinSpawn", SendMessageOptions.DontRequireReceiver);
		cardsDone = 0;
		CleanCards();
		
		Persistence.Instance.SetTimeScales(1);
		
		ScenesManager.activeGUI = this.gameObject;
		
		SetGameObjects(guiElements, false);
		SetGameObjects(guiElementsStart, true);
		
		bubbleCard = GRND.Range(0,4);
		
		CreateCards();
	}
	
	/// <summary>
	/// OnDoneTurn takes no card argument, so the bubble goes to cards[bubbleCard] when report
	/// number bubbleCard+1 arrives.
	/// </summary>
	public void OnDoneTurn(){
	
		if(cardsDone == bubbleCard){
			cards[bubbleCard].BroadcastMessage("ShowRevealBubble", SendMessageOptions.DontRequireReceiver);
		}
		
		cardsDone++;
	}
	
	void CleanCards(){
		if(cards==null)return;
		foreach(GameObject go in cards){
			if(go != null){
				Destroy(go);
			}
		}
	}
	
	void CreateCards(){
		CleanCards();
		cards =  new List<GameObject>();
		currentClass = CharacterBank.Instance.GetLastBoughtCardset();
				
		SoundManager.Instance.BeatPlay("unlock03", 0);
		
		StartCoroutine("SpawnCards");
	}
	
	
	IEnumerator SpawnCards(){
		float myWait = 0.45f;
		yield return StartCoroutine(MyDelayMethod(myWait*0.5f));
		InstantiateCard(4);
		yield return StartCoroutine(MyDelayMethod(myWait));
		InstantiateCard(3);
		yield return StartCoroutine(MyDelayMethod(myWait));
		InstantiateCard(2);
		yield return StartCoroutine(MyDelayMethod(myWait));
		InstantiateCard(1);
		OverlayOptionsManager.PlayerNumberChange();
	}
	
	IEnumerator MyDelayMethod(float delay){
		yield return new WaitForSeconds(delay);
	}
	
	void InstantiateCard(int which){
		go = Instantiate(revealCardPrefab);

		RevealCard cardScript = go.transform.GetChild(0).GetComponent<RevealCard>();
		cardScript.cardType = RevealCard.CardType.set;
		// Pairs the set with a zero-based index, so attach point 4 gives index 3.
		cardScript.avt = new int[]{currentClass, which-1};
		
		cards.Add(go);
		
		Transform t = cardSet.transform.Find("attach"+which);
		// Parenting keeps local values. The world position is then snapped to the attach point.
		go.transform.SetParent(t, false);
		
		startPos = t.position;
		go.transform.position = startPos;

	}

	public void ClaimRewardPress(){
		PresentsBank.Instance.ClaimPresent();
	}
	
	public void CardRevealEnd(){
		SetGameObjects(guiElements, true);
	}

	private void SetGameObjects(GameObject[] which, bool md){
		foreach (GameObject g in which) {
		g.SetActive(md);
		}
	}
}
