/*
 * Controls the card collection screen. At load it initializes PlaceCardSets, syncs the internet
 * flag and rewinds its listed tweens. Update rechecks reachability every three seconds and
 * broadcasts RefreshCard when it changes. At the transition midpoint it refreshes the cards, opens
 * the overlay and shows any queued card. At the end of the transition it locates any queued class
 * and clears both queues.
 */
using UnityEngine;
using DG.Tweening;

public class GuiCardCollection : MonoBehaviour
{

	private static GuiCardCollection _instance;

	public GameObject occlusionCollider;
	float waitCounter;
	public bool internetAvailable;
	public GameObject collectionBubble;
	public TMPro.TextMeshProUGUI tmPro;
	public GameObject backGround;
	public Transform hider;
	public GameObject detailPanel;
	public GameObject detailHint;

	/// <summary>
	/// Class id queued for EndIn, which acts only on values above 0 and then resets it to -1.
	/// </summary>
	public static int classToShow;
	/// <summary>
	/// Class and card index queued by SetCardToShow. ActivateGui opens the detail panel when the
	/// first entry isn't -1, and EndIn resets the pair to {-1, -1}.
	/// </summary>
	public static int[] cardToShow;
	public DOTweenAnimation[] aniRewindList;


	public string bubbleText;
	private int whichCard;

	public static GuiCardCollection Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType (typeof(GuiCardCollection)) as GuiCardCollection;
			}
			return _instance;
		}
	}
	//===============================================================================================
		
	public void TransitionCallback (string action)
	{
		switch (action) {
		case "transitionMidIn":
			ActivateGui ();
			break;
		case "transitionEndIn":
			EndIn ();
			break;
		default:
			break;
		}
	}
	void Awake(){
		
		PlaceCardSets.Instance.Init ();
		ConnectionCheck();

		detailHint.SetActive (false);
		Rewind ();

	}
	void Rewind(){
		foreach (DOTweenAnimation ani in aniRewindList) {
			ani.DORewind();
		}
	}
	//====================================================
	void ConnectionCheck(){
		// internetAvailable holds the last reachability seen. Cards are refreshed only when it
		// changes, not on every check.
		if (Persistence.internetReachable != internetAvailable){
			internetAvailable = 
				Persistence.internetReachable;
			RefreshActiveOnly();
		}
	}
	//====================================================
	public static void SetClassToShow(int toShow){
		classToShow = toShow;
	}
	//====================================================
	public static void SetCardToShow(int[] toShow){
		// Copies the first two entries into a new array, so later edits to the caller's array
		// don't change the queue. toShow needs at least two elements.
		cardToShow = new int[]{toShow[0],toShow[1]};

	}
	//====================================================
	public int SetBubbleComment(int whichClass)
	{
		return SetBubbleComment(whichClass,true);
	}
	/// <summary>
	/// Picks a random card index from 0 to 2 and returns it when bubble text was chosen, or returns
	/// -1 when no comment applies. When setText is false, only bubbleText is updated.
	/// </summary>
	public int SetBubbleComment(int whichClass, bool setText){
		whichCard = Random.Range (0, 3);

		int ownedInClass = CharacterClassData.Instance.ReturnClassCount (whichClass);
		// Skills classes always get text: a random class comment when the class is not locked, or
		// a random locked comment when it is. Empty text becomes a placeholder.
		if (CharacterClassData.characterClasses [whichClass].type == CharacterClassDataSet.CharacterClassType.skills) {

			if (!CharacterClassData.characterClasses [whichClass].classCurrentlyLockedByCondition) {
				bubbleText = CharacterClassData.characterClasses [whichClass].classComment [Random.Range (0, CharacterClassData.characterClasses [whichClass].classComment .Length)];
					if (bubbleText == string.Empty)
						bubbleText = "NO TEXT FOUND";

				if (setText)
					tmPro.text = bubbleText;


				return whichCard;
			}else{
					bubbleText = CharacterClassData.characterClasses [whichClass].collectionLockedComment [Random.Range (0, CharacterClassData.characterClasses [whichClass].collectionLockedComment .Length)];
					if (bubbleText == string.Empty)
						bubbleText = "NO TEXT FOUND";

					if (setText)
						tmPro.text = bubbleText;


							return whichCard;
						
			
			
			}
		} else {
			// Other classes use a random class comment when the chosen card has nonzero
			// availability or the class forces it, provided the first class comment is not empty.
			// Otherwise a locked comment appears when Random.Range(0, 3) yields 0, which is one of
			// three values.
			if (CharacterClassData.characterClasses [whichClass].currentAvailability [whichCard] != 0 || CharacterClassData.characterClasses [whichClass].alwaysUseClassComment) {
					bubbleText = CharacterClassData.characterClasses [whichClass].classComment [0];
					if (bubbleText != string.Empty) {
						bubbleText = CharacterClassData.characterClasses [whichClass].classComment [Random.Range (0, CharacterClassData.characterClasses [whichClass].classComment .Length)];
							if (setText) {
							
							tmPro.text = bubbleText;
							}
						return whichCard;
					} else {
						return -1;	
					}
				} else {
					if (Random.Range (0, 3) == 0) {
						bubbleText = CharacterClassData.characterClasses [whichClass].collectionLockedComment [Random.Range (0, CharacterClassData.characterClasses [whichClass].collectionLockedComment .Length)];
						if (bubbleText == string.Empty)
							bubbleText = "NO TEXT FOUND";

						if (setText)
							tmPro.text = bubbleText;
						return whichCard;
					} else {
						return -1;
					}
			    }
		    }	
	}
	//====================================================
	void Update (){
		// Once the accumulated frame time passes three seconds, the counter resets and
		// connectivity is checked again.
		waitCounter +=Time.deltaTime;
		if (waitCounter>3){
			waitCounter = 0;
			ConnectionCheck();
		}
	}
	void EndIn(){
		// While CHEATER.CARDUNLOCK is set, SetRaycastTarget true is broadcast to the instance's
		// children.
		if (CHEATER.CARDUNLOCK) {
			bool enable = CHEATER.CARDUNLOCK;
			Instance.BroadcastMessage("SetRaycastTarget",enable,SendMessageOptions.DontRequireReceiver);
		}
		if (classToShow > 0) {
			RectTransScaler.Instance.FindClassSetWithId(classToShow);
		}
		detailHint.BroadcastMessage("DORestart",false,SendMessageOptions.DontRequireReceiver);

		// Both queues are cleared after use, so a later visit doesn't reopen the same class or
		// card.
		classToShow = -1;
		cardToShow = new int[]{-1,-1};


	}
	//===========================================================================
	void ActivateGui ()
	{
		Rewind ();
		detailHint.SetActive (false);
		ScenesManager.activeGUI = gameObject;

		RefreshAllCards ();
		detailPanel.SetActive(false);
		OverlayOptionsManager.OpenCollection ();
		Persistence.Instance.SetTimeScales (1);
		CollectionWaitController.Instance.SetWait (false);	
		collectionBubble.SetActive (false);

		// cardToShow stays null until SetCardToShow or EndIn first assigns it.
		if (cardToShow == null)
			return;

		if (cardToShow [0] != -1) {
			Debug.Log("CardToShow");
			RectTransScaler.Instance.FindClassSetWithId(cardToShow[0]);

			Instance.ShowDetailPanel(new int[]{cardToShow[0],cardToShow[1]});

		}
	}
	//============================================================================
	public void ShowDetailPanel(int[] whichCard){
		SetDetailPanel (true);

		// The panel is activated first. If CardDetailMain has no instance, the panel opens without
		// its cards being set.
		if (CardDetailMain.Instance!=null){
			CardDetailMain.Instance.cardAvt = new int[]{ whichCard [0], whichCard [1] };
			CardDetailMain.Instance.CleanCards ();
			CardDetailMain.Instance.DetailIn ();
		}
	}
	//============================================================================
	public void SetDetailPanel(bool mode){
		detailPanel.SetActive(mode);
		
	}

	//============================================================================
	public void RefreshActiveOnly(){
		gameObject.BroadcastMessage ("RefreshCard", SendMessageOptions.DontRequireReceiver);
	}
	public void RefreshAllCards(){
		gameObject.BroadcastMessage ("RefreshCard", SendMessageOptions.DontRequireReceiver);
	}
}
