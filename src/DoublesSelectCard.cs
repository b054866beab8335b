/*
 * Picks one card from the player's duplicate characters and lets the player cycle through them
 * with clicks. CharacterClassData keeps the parallel lists AvailableDuplicates, holding class and
 * index pairs, and AvailableDuplicatesCount. Selecting an entry lowers its count to reserve it for
 * this card, and ReturnLastDouble gives that reservation back before another entry is taken.
 * InitCard picks the first entry with a count of at least 2, and each click steps to the next such
 * entry, wrapping round. InitTradeIn hands the current pair to CharacterBank.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using DG.Tweening;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using TMPro;



public class DoublesSelectCard : MonoBehaviour, IPointerClickHandler {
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
	bool hasDouble;
	int availableNumbers;
	ObscuredInt[] myCharacter;
	int lastCardIndx;
	int newIndx;

	CharacterClassDataSet charClass;
	int[] avt = new int[] {1, 1};

	void Start () {
		startScale = gameObject.transform.localScale;
	}

	public virtual void OnPointerClick (PointerEventData eventData) {
		ClickCard ();

	}

	public void InitTradeIn () {
		CharacterBank.Instance.ReturnTradeIns (new ObscuredInt[]{avt [0], avt [1]});
	}

	public void ClickCard () {
		SelectNextDouble ();
	}

	public void FindAvailableRandomDouble () {
		// Scans in list order and selects the first entry whose count is at least 2.
		for (int i = 0; i < CharacterClassData.Instance.AvailableDuplicates.Count; i++) {
			hasDouble = false;
			if (CharacterClassData.Instance.AvailableDuplicatesCount [i] >= 2) {
				ReturnLastDouble ();
				SelectDouble (i);
				break;
			}
		}
	}

	void SelectNextDouble () {
		// Cycling needs an AvailableDuplicatesAmount of at least 5; below that a click does
		// nothing. The recursion below keeps stepping while the amount is above 4, until it
		// reaches an entry with a count of at least 2.
		if (CharacterClassData.Instance.AvailableDuplicatesAmount < 5) {
			return;
		}
		ReturnLastDouble ();
		// Example: with 3 entries, newIndx moves from 2 to 3 and wraps to 0.
		newIndx++;
		if (newIndx >= CharacterClassData.Instance.AvailableDuplicates.Count) {
			newIndx = 0;
		}
		if (CharacterClassData.Instance.AvailableDuplicatesCount [newIndx] >=2) {
			SelectDouble (newIndx);
		} else if (CharacterClassData.Instance.AvailableDuplicatesAmount > 4) {
			SelectNextDouble ();
		}
	}

	void SelectDouble (int which) {
		myCharacter = CharacterClassData.Instance.AvailableDuplicates [which];
		avt [0] = myCharacter [0];
		avt [1] = myCharacter [1];
		hasDouble = true;
		// availableNumbers keeps the count before the decrement. The corner number shown comes
		// from currentAvailability, not from this count.
		availableNumbers = CharacterClassData.Instance.AvailableDuplicatesCount [which];
		SpawnCardAvatar ();
		RefreshCard ();
		CharacterClassData.Instance.AvailableDuplicatesCount [which]--;
	}

	void ReturnLastDouble () {
		if (hasDouble) {
			hasDouble = false;
			myCharacter [0] = avt [0];
			myCharacter [1] = avt [1];
			// myCharacter is the same array taken from the list in SelectDouble, so IndexOf finds
			// its slot. newIndx restarts from there, so the next step moves past it.
			lastCardIndx = CharacterClassData.Instance.AvailableDuplicates.IndexOf (myCharacter);
			newIndx = lastCardIndx;
			CharacterClassData.Instance.AvailableDuplicatesCount [lastCardIndx]++;
		}
	}

	public void InitCard () {
		hasDouble = false;
		FindAvailableRandomDouble ();
		SpawnCardAvatar ();
		RefreshCard ();
	}



	void RefreshCard () {
		myClassSet = CharacterClassData.characterClasses[avt[0]];

		classColor = myClassSet.classColor;
		cardColor = myClassSet.cardColor;
		myClassName.text = myClassSet.className;

		// Named classes show the character's name as the class label. The myCardChar text set here
		// is overwritten on the next line.
		if (myClassSet.useNamesForClassname) {
			myCardChar.text = TranslationManager.GetRandomUITranslation ("card_specialClassCharacter");
			myClassName.text = myClassSet.characterNames[avt[1]];
		}
		myCardChar.text = myClassSet.cardCharList [avt [1]];



		charClass = CharacterClassData.characterClasses [avt [0]];

		string prefix = myClassSet.cardInfo;


		cardAvailable = true;
		BroadcastMessage ("SetColor", cardColor, SendMessageOptions.DontRequireReceiver);

		// The corner is always shown here, with the card's ownership count.
		corner.SetActive (true);
		doublesType.text = charClass.currentAvailability [avt [1]].ToString ();

		prefix = prefix.Replace ("@value", myClassSet.perkFactor.ToString ());
		myClassPerk.text = prefix;
		cardAvatar.RefreshMaterial ();

	}

	void SpawnCardAvatar () {
		cardAvatar.SpawnAvatar (avt);
	}

	
}
