/*
 * Drives one class's row of collector cards in the collection view. On Start it reads how many
 * characters the class has, gives each of those cards a [class, index] pair, hides the remaining
 * slots and puts a ribbon on the first card. It then sets the buy, reward and lock-condition
 * widgets from CharacterClassData and PresentsBank. When a card is clicked, ButtonClicked
 * highlights the matching card here and broadcasts ResetCarsExcept to sibling sets so they
 * collapse. A purchase is requested through IAPManager with PurchaseSucceeded as the callback,
 * which re-enables the button and, on success, unlocks the set and opens the reveal scene.
 */
using UnityEngine;
using System;
using DG.Tweening;
using CodeStage.AntiCheat.ObscuredTypes;

public class CardSet : MonoBehaviour { 
	public int characterClass;
	public CollectorsCard[] cards;
	public Color cardColor;
	public GameObject rewardButton;
	GameObject newRibbon;
	CardRibbons cardRibbon;
	/// <summary>
	/// Count of active cards, starting at 4. Init and RefreshAllCards overwrite it from the class's
	/// member count, and loops also stop at 4.
	/// </summary>
	private int cnt = 4;
	Rigidbody rb;
	bool cullingVisibility;
	Color overrideColor;
	float dist;
	float inView;
	int commentResult;
	public GameObject buyButton;
	public GameObject condition;
	public TMPro.TextMeshProUGUI conditionText;
	bool bubbleVisible = true;

	void Start() {
		rb = GetComponent<Rigidbody> ();
		Init (characterClass);
		RefreshCard ();
	}

	public void PurchaseClick() {
		if (!PresentsBank.Instance.FullClassUnlocked (characterClass)) {
			IAPManager.RequestClassPurchase (characterClass, PurchaseSucceeded);
		}
		// The buy button is disabled whether or not a request was made; only PurchaseSucceeded
		// turns it back on.
		buyButton.SendMessage ("SetInteraction", false);
	}

	public void PurchaseSucceeded(bool result) {
		// The button is re-enabled before the result is checked, so a failed or cancelled purchase
		// still leaves it usable.
		buyButton.SendMessage ("SetInteraction", true);
		if (result) {
			CharacterBank.Instance.UnlockCardSet (characterClass);
			ScenesManager.Instance.ToFullSetReveal ();
		}
	}

	bool IAPurchaseable() {
		return CharacterClassData.characterClasses [characterClass].canBeIAPurchased;
	}

	void OnEnable() {
		if (buyButton != null) {
			// The price label is refreshed each time the set becomes active; DontRequireReceiver
			// keeps the call silent if no component handles RefreshButton.
			buyButton.SendMessage ("RefreshButton", IAPManager.Instance.GetPriceAndCurrency (characterClass), SendMessageOptions.DontRequireReceiver);
		}
	}

	public void ClaimRewardPress() {
		PresentsBank.Instance.ClaimPresent (CharacterClassData.characterClasses [characterClass]);
	}

	bool RewardTaken() {
		if (CharacterClassData.characterClasses [characterClass].claimedSetCompleteRewards) {
			return true;
		} else {
			return false;
		}
	}

	void CreateRibbon () {
		newRibbon = GameObject.Instantiate(MaterialProvider.Instance.newRibbonPrefab);
		cardRibbon = newRibbon.GetComponent<CardRibbons> ();
		// Parenting with worldPositionStays false makes the position, angles and scale set below
		// relative to the first card.
		newRibbon.transform.SetParent (cards [0].transform, false);
		newRibbon.transform.localPosition = new Vector3 (0f, 0f, 0f);
		newRibbon.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
		newRibbon.transform.localScale = new Vector3 (1.523188f, 1.523188f, 1.523188f);
		// The ribbon gets the pair [class, 0], the same layout that cards keep in avt.
		cardRibbon.InitRibbon (new int[]{ characterClass, 0 }, true);
		cardRibbon.RefreshRibbon ();
	}

	void Init (int cClass) {
		// The cClass argument is not read; every lookup uses the characterClass field.
		cnt = CharacterClassData.characterClasses [characterClass].NumOfCharacterInClass;

		if (condition != null) {
			conditionText.text = CharacterClassData.characterClasses [characterClass].lockCondition;
			condition.SetActive (false);
		}

		// Example: with cnt 3, cards 0 to 2 get avt [class, 0], [class, 1] and [class, 2] and are
		// initialised with this set as mother, and card 3 is deactivated. Each card is handed its
		// own avt array after it is written.
		for (int i = 0; i < 4; i++) {
			if (i < cnt) {
				cards [i].avt [0] = characterClass;
				cards [i].avt [1] = i;
				cards [i].InitCard (cards [i].avt, this);
			} else {
				if (cards [i] != null) {
					cards [i].gameObject.SetActive (false);
				}
			}
		}
		CreateRibbon ();
	}

	bool LockedByCondition() {
		return CharacterClassData.characterClasses [characterClass].classCurrentlyLockedByCondition;
	}

	public void CardSetVisibility (bool which){

	}

	/// <summary>
	/// Re-reads cnt but does not re-initialise or show and hide cards. It refreshes only cards
	/// below cnt, then this set's own widgets.
	/// </summary>
	public void RefreshAllCards () {
		cnt = CharacterClassData.characterClasses [characterClass].NumOfCharacterInClass;

		if (condition != null) {
			conditionText.text = CharacterClassData.characterClasses [characterClass].lockCondition;
			condition.SetActive (false);
		}

		for (int i = 0; i < 4; i++) {
			if (i < cnt) {
				cards [i].RefreshCard ();
			}
		}
		RefreshCard ();
	}

	public void RefreshCard () {
		// Without a buy button the whole refresh is skipped, including the colour, ribbon, reward
		// and condition widgets.
		if (buyButton == null) {
			return;
		}

		cardColor = CharacterClassData.characterClasses [characterClass].cardColor;
		if (newRibbon != null) {
			cardRibbon.RefreshRibbon ();
		}

		// bubbleVisible is cleared when GRND.Range(0, 3) returns 1, and nothing in this class sets
		// it back to true.
		if (GRND.Range (0, 3) == 1) {
			bubbleVisible = false;
		}

		if (rewardButton != null) {
			if (PresentsBank.Instance.ClassCompleteRewardAvailable (characterClass)) {
				rewardButton.SetActive (true);
			} else {
				rewardButton.SetActive (false);
			}
		}

		// The button is hidden first and shown again only if four checks pass: the class is not
		// fully unlocked, it can be bought, it is not locked by a condition, and it passes the
		// individual-settings check.
		buyButton.SetActive (false);

		if (!PresentsBank.Instance.FullClassUnlocked (characterClass) && IAPurchaseable () && !LockedByCondition ()) {
			if (CharacterClassData.Instance.CheckClassCompleteIndividualSettings (characterClass)) {
				buyButton.SetActive (true);
				buyButton.SendMessage("RefreshButton", IAPManager.Instance.GetPriceAndCurrency(characterClass), SendMessageOptions.DontRequireReceiver);
			}
		}

		if (condition != null) {
			// The condition panel appears only while the class is locked by a condition and
			// ReturnClassCount gives zero or less.
			if (CharacterClassData.characterClasses [characterClass].classCurrentlyLockedByCondition && CharacterClassData.Instance.ReturnClassCount(characterClass) <= 0) {
				condition.SetActive (true);
			} else {
				condition.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Runs when ButtonClicked broadcasts it. A non-matching set moves to sibling index 0 and
	/// un-highlights its cards. The clicked set asks for index 99, which Unity clamps to the last
	/// position, so it draws on top.
	/// </summary>
	public void ResetCarsExcept(int cClass) {
		if (characterClass != cClass) {
			for (int i = 0; i < cnt && i < 4; i++) {
				transform.SetSiblingIndex (0);
				cards[i].HideCards ();
			}
		} else {
			transform.SetSiblingIndex (99);
		}
	}

	public void ButtonClicked (int clickedButton) {
		for( int i = 0; i < cnt && i < 4; i++) {
			cards [i].SetHighlight (clickedButton);
		}
		// The broadcast also reaches this set, which takes the matching branch of ResetCarsExcept.
		transform.parent.gameObject.BroadcastMessage ("ResetCarsExcept", characterClass, SendMessageOptions.DontRequireReceiver);
	}

	void OnTriggerEnter (Collider col) {
		if (!OptionsManager.tipsEnabled) {
			return;
		}

		if (col.gameObject.CompareTag ("Finish")) {
			// SetBubbleComment returns the index of the card to comment on, or -1 when there is
			// none.
			commentResult = GuiCardCollection.Instance.SetBubbleComment (characterClass);
			if (commentResult != -1) {
				GuiCardCollection.Instance.collectionBubble.SetActive (false);
				// Turning the bubble off and on restarts its enable behaviour. It is then parented
				// here with worldPositionStays false and moved to the world position of the chosen
				// card.
				GuiCardCollection.Instance.collectionBubble.SetActive (true);
				GuiCardCollection.Instance.collectionBubble.transform.position = Vector3.zero;
				GuiCardCollection.Instance.collectionBubble.transform.SetParent (this.transform, false);
				GuiCardCollection.Instance.collectionBubble.transform.position = cards [commentResult].transform.position;
			}
		}
	}

	void CheckOverrideColor() {
		overrideColor = ClassCardColors.Instance.classCardColor [characterClass];
		if (overrideColor != cardColor) {
			// The override is accepted only if all three channels are strictly above 0, so a
			// colour such as (1, 0, 0) is ignored.
			if (overrideColor.r > 0f && overrideColor.g > 0f && overrideColor.b > 0f) {
				CharacterClassData.Instance.OverrideColor (characterClass, overrideColor);
				cardColor = overrideColor;
				BroadcastMessage ("RefreshCard", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void Update () {

	}
}
