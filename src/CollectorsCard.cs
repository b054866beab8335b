/*
 * Shows one card face in a CardSet row, identified by avt = [class index, card index within the
 * class]. InitCard stores avt and the owning set, spawns the avatar, fills the face from
 * CharacterClassData and clears the highlight. RefreshCard sets the texts, mission progress,
 * colour, the duplicate-count corner and the perk line. The parent set calls SetHighlight: the
 * card whose index matches is enlarged and pulled forward, and the others go back to their stacked
 * positions. A click opens the detail panel, unless the CHEATER.CARDUNLOCK flag is set, in which
 * case the tap position adds or removes the character.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;

public class CollectorsCard : MonoBehaviour, IPointerClickHandler {
	public CharacterClassDataSet myClassSet;
	public Color classColor;
	public Color cardColor;
	public CardAvatar cardAvatar;
	public TextMeshProUGUI myClassName;
	public TextMeshProUGUI myCardChar;
	public TextMeshProUGUI myClassPerk;
	public CardSet mother;
	public Color lastColor;
	public bool highlight;
	public Vector3 startScale;
	public bool cardAvailable;
	public GameObject corner;
	public TextMeshProUGUI doublesType;
	public TextMeshProUGUI mission;
	public GameObject missionGO;
	public Image cornerImage;
	public Image cardImage;
	/// <summary>
	/// InitCard replaces this default with the array it is given; CardSet passes the card's own
	/// array back in.
	/// </summary>
	public int[] avt = new int[] {1, 1};
	CharacterClassDataSet charClass;
	bool isAvailable;

	void Awake() {
		startScale = gameObject.transform.localScale;
		// Awake needs corner to have a child named "cardCorner" that carries an Image.
		cornerImage = corner.transform.FindChild ("cardCorner").gameObject.GetComponent<Image> ();
		corner.SetActive (false);
		SetRaycastTarget (false);
	}

	public void SetRaycastTarget (bool mode) {
		if (cardImage != null) {
			cardImage.raycastTarget = true;
		}
	}

	public virtual void OnPointerClick(PointerEventData eventData) {
		if (!(bool)CHEATER.CARDUNLOCK) {
			OverlayOptionsManager.HideCollectionHint ();
			GuiCardCollection.Instance.ShowDetailPanel (avt);
		} else {
			Vector2 screenPos = ScenesManager.GUICAMERA.WorldToScreenPoint (transform.position);
			// Screen y grows upward, so a tap below the card's centre on screen removes the
			// character and a tap on or above it unlocks it.
			if (eventData.pressPosition.y < screenPos.y) {
				CharacterClassData.Instance.RemoveCharacter (new ObscuredInt[]{ avt [0], avt [1] });
			} else {
				CharacterClassData.Instance.DebugUnlock (avt);
			}
			GuiCardCollection.Instance.RefreshActiveOnly ();
		}
	}

	public void HideCards() {
		SetHighlight (-1);
	}

	public void SetHighlight (int which) {
		if (avt[1] == which) {
			highlight = true;
			// A highlighted card is scaled to 1.2 times, moved to z -400 in front of the others,
			// and its parent goes to sibling index 10.
			gameObject.transform.localScale = startScale * 1.2f;
			gameObject.transform.localPosition = new Vector3(0f, 0f, -400f); 
			transform.parent.SetSiblingIndex (10);
		} else {
			gameObject.transform.localScale = startScale;
			highlight = false;
			// Each card sits at z = index * 100, so card 2 is at 200. Its parent's sibling index
			// is 3 - index, so card 0 gets 3 and card 3 gets 0.
			gameObject.transform.localPosition = new Vector3 (0f, 0f, avt [1] * 100);
			transform.parent.SetSiblingIndex (3 - avt[1]);
		}
	}

	public void InitCard (int[] initAvt) {
		InitCard (initAvt, null);
	}

	public void InitCard (int[] initAvt, CardSet mth) {
		avt = initAvt;
		mother = mth;
		SpawnCardAvatar ();
		// SendMessage calls RefreshCard on every component of this GameObject, this one included,
		// and RefreshCard is then called again directly.
		SendMessage ("RefreshCard");
		RefreshCard ();
		SetHighlight (-1);
	}

	public void RefreshCard () {
		myClassSet = CharacterClassData.characterClasses[avt[0]];

		if (CharacterClassData.Instance.CheckIndividualTargetCondition (avt, myClassSet)) {
			missionGO.SetActive (false);
		} else {
			missionGO.SetActive (true);
		}

		// Shows mission progress as current/target, for example "3/10".
		mission.text = myClassSet.currentIndividualConditionValues [avt [1]] + "/" + myClassSet.individualConditionTargets [avt [1]].ToString();

		classColor = myClassSet.classColor;
		cardColor = myClassSet.cardColor;
		myClassName.text = myClassSet.className;
		myCardChar.text = myClassSet.cardCharList [avt [1]];

		charClass = CharacterClassData.characterClasses [avt [0]];

		string prefix = myClassSet.cardInfo;


		isAvailable = CharacterClassData.Instance.CheckIndividualTargetCondition (avt);
		// The locked name and text are used when the class is locked by a condition or this card's
		// own target is not met.
		if (myClassSet.classCurrentlyLockedByCondition || !isAvailable) {
			myClassName.text = myClassSet.classNameLocked;
			prefix = myClassSet.cardInfoLocked;
		}


		// currentAvailability per card works as follows: 0 greys the card and marks it
		// unavailable, and above 1 shows the corner with the count (for example "3"), tinted from
		// the card colour.
		if (charClass.currentAvailability [avt [1]] == 0) {
			cardColor = GuiColorProvider.Instance.unavailableCardsColor;
			cardAvailable = false;
		} else {
			cardAvailable = true;
		}
		BroadcastMessage ("SetColor", cardColor, SendMessageOptions.DontRequireReceiver);

		if (charClass.currentAvailability [avt [1]] <= 1) {
			corner.SetActive (false);
		} else {
			corner.SetActive (true);
			cornerImage.color = ColorHelper.ReturnRibbonColor (cardColor);
			doublesType.text = charClass.currentAvailability [avt [1]].ToString ();
		}

		// "@value" is replaced with perkFactor. For classes that use names, an owned card shows
		// the character's name instead of the perk text.
		prefix = prefix.Replace ("@value", myClassSet.perkFactor.ToString ());
		if (myClassSet.useNamesForClassname && charClass.currentAvailability [avt [1]] > 0) {
			prefix = myClassSet.characterNames [avt [1]];
		}
		myClassPerk.text = prefix;


		cardAvatar.RefreshMaterial ();

	}

	void SpawnCardAvatar () {
		cardAvatar.SpawnAvatar (avt);
	}

	
}
