/*
 * A collectible card shown on reveal screens. At Start, InitCard uses cardType to choose which
 * character the card shows, selecting or unlocking it through CharacterBank and storing its class
 * in revealClass. For skills, enviro and music classes it also builds a hidden ribbon. RefreshCard
 * then fills the texts and colors from the class data. After RevealDone, a click queues the card
 * in GuiCardCollection and switches to the collection.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class RevealCard : CollectorsCard,IPointerClickHandler {

	public enum CardType {noDupe,coins,set,awarded,firstCard};
	public CardType cardType = CardType.coins;
	public bool fixedClass;
	private int characterClass;
	/// <summary>
	/// Class of the card most recently initialized. It is static, so every card overwrites the same
	/// value.
	/// </summary>
	public static ObscuredInt revealClass;
	public GameObject fakePriceButton;

	private GameObject newRibbon;
	private CardRibbons cardRibbon;
	public bool wasRevealed;


	public GameObject speechbubble;
	private CharacterClassDataSet charClass;
	public TMPro.TextMeshProUGUI bubbleText;


	public void ChosenCard(){
	}
	/// <summary>
	/// The card is marked revealed first, because ShowRevealBubble returns early otherwise.
	/// </summary>
	public void ForceShowRevealBubble(){
		wasRevealed = true;
	    ChosenCard ();
		ShowRevealBubble ();
	}

	//================ REVEAL BUBBLE COMMENT
	
	public void ShowRevealBubble(){
		if (!OptionsManager.tipsEnabled)
			return;

		if (!wasRevealed)
			return; 
		// An empty result leaves the bubble hidden.
		string txt = RevealBubbleComments.CreateBubbleText (avt);
		if (txt!=string.Empty) {
			speechbubble.SetActive(true);
			bubbleText.enabled=true;
			bubbleText.text =  txt;
		}
	}
	
	public void HideFakePriceButton(){
		if (fakePriceButton != null)
			fakePriceButton.SetActive (false);
	}
	
	
	void Start () {
		startScale = gameObject.transform.localScale;
		if (speechbubble!=null)
		    speechbubble.SetActive(false);
		
		InitCard (avt);
	}
	
	public virtual void OnPointerClick (PointerEventData eventData)
	{
		ClickCard ();
	}
	

	public void ClickCard(){
		// Clicks before the reveal finishes do nothing.
		if (wasRevealed) {
			OverlayOptionsManager.HideRevealHint();
			GuiCardCollection.SetCardToShow(avt);
			ScenesManager.Instance.ToCardCollection();
		}

	}



	public void RevealDone(){
		wasRevealed = true;
		// Only cards whose class got a ribbon in CreateRibbon have one to show.
		if (cardRibbon != null) {
			newRibbon.SetActive(true);
			cardRibbon.RefreshRibbon();
		}
	}
	//==============================================================================================
	private void CreateRibbon(){
		// The ribbon is created once per card; a second call returns early. It stays inactive
		// until RevealDone.
		if (CharacterClassData.characterClasses [characterClass].type == CharacterClassDataSet.CharacterClassType.skills || CharacterClassData.characterClasses [characterClass].type == CharacterClassDataSet.CharacterClassType.enviro||CharacterClassData.characterClasses [characterClass].type == CharacterClassDataSet.CharacterClassType.music) {

			if (newRibbon != null)
				return;
			newRibbon = Instantiate (MaterialProvider.Instance.newRibbonPrefab);
			cardRibbon = newRibbon.GetComponent<CardRibbons>();
			newRibbon.transform.SetParent(transform,false);
			newRibbon.transform.localScale = transform.localScale;
			newRibbon.transform.localPosition = new Vector3(0,0,0);
			cardRibbon.InitRibbon(avt,false);
			newRibbon.SetActive (false);
		}
	}
	//================================================================================================
	public void InitCard (int[] initAvt)
	{

		// The corner starts hidden; RefreshCard decides whether to show it.
		cornerImage = corner.transform.FindChild ("cardCorner").
			gameObject.GetComponent<Image>();
		corner.SetActive (false);

		characterClass = avt[0];

		if (cardType == CardType.noDupe) {


			// Random.Range(0,101) on ints yields 0 to 100, so the no-duplicate pick wins
			// TRADEINPERCENTAGE+1 times in 101. At 20, for example, that is 21 in 101. Otherwise a
			// coin-purchase character is chosen and unlocked at once.
			if (Random.Range(0,101)<= CoinBank.TRADEINPERCENTAGE){
				avt = CharacterBank.Instance.SelectNoDupeCharacter ();
				Debug.Log("NO DUPE");
			}else{
				avt = CharacterBank.Instance.SelectCoinPurchaseCharacter ();
				CharacterBank.Instance.UnlockCharacter (new ObscuredInt[]{avt [0], avt [1]});		
			}
			revealClass = avt [0];
			characterClass = avt [0];
			CreateRibbon ();

			// Revealed immediately, with clicks disabled, rather than waiting for a purchase
			// click.
			GetComponent<RevealControl>().ForceReveal();

		}
		
		if (cardType == CardType.coins) {


			// The pick depends on how many avatars the user owns. With 3 or 4, while neither class
			// 12 nor class 14 is owned, the card becomes class 12 one time in three and class 14
			// otherwise. With 5 or 6, it becomes class 11 until one is owned. These forced picks
			// take a random card index from 0 to 3 and unlock nothing here.
			switch (CharacterClassData.Instance.UserAvatars.Count) {
			case 3:case 4:
				if (CharacterClassData.Instance.ReturnClassCount(12)>0||CharacterClassData.Instance.ReturnClassCount(14)>0){
					avt = CharacterBank.Instance.SelectCoinPurchaseCharacter ();
				}else{
					if (Random.Range(0,3)==0){
						avt[0] = 12;
					}else{
						avt[0] = 14;
					}
					avt[1] = Random.Range(0,4);


				}
				break;
			case 5:case 6:
				if (CharacterClassData.Instance.ReturnClassCount(11)>0){
					avt = CharacterBank.Instance.SelectCoinPurchaseCharacter ();
				}else{
					avt[0] = 11;
					avt[1] = Random.Range(0,4);
				}
				break;
			default:{
				avt = CharacterBank.Instance.SelectCoinPurchaseCharacter ();
				break;
			}
			}

			revealClass = avt [0];
			characterClass = avt [0];
			CreateRibbon ();

		}

		if (cardType == CardType.set) {

			revealClass = avt [0];
			characterClass = avt [0];

			// Set cards keep the avt they were given. A ribbon is added only when the passed card
			// index is 0.
			if (initAvt[1]==0)
					CreateRibbon ();
			if (GetComponent<RevealControl>() != null)
						GetComponent<RevealControl>().ForceReveal();

		}	
		
		
		if (cardType == CardType.awarded) {
			// Copies the achievement pair into a new array, so the card doesn't share that array.
			avt = new int[]{CharacterBank.ACHIEVEMENTUNLOCK[0],CharacterBank.ACHIEVEMENTUNLOCK[1]};
			
			revealClass = avt [0];
			characterClass = avt [0];
			CreateRibbon ();
			if (GetComponent<RevealControl>()!= null)
				GetComponent<RevealControl>().ForceReveal();
			
		}	

		if (cardType == CardType.firstCard) {
			avt = CharacterBank.Instance.SelectNoDupeCharacterFirstCard();
			
			revealClass = avt [0];
			characterClass = avt [0];
			// After the pick, the card is treated as a regular coins card.
			cardType = CardType.coins;
			CreateRibbon ();
		}	


		SpawnCardAvatar ();
		RefreshCard ();
	}

	public void RefreshCard(){
		myClassSet = CharacterClassData.characterClasses [avt [0]];
		classColor = myClassSet.classColor;
		cardColor = myClassSet.cardColor;
		
		myClassName.text = myClassSet.className;

		base.BroadcastMessage ("SetColor", cardColor, SendMessageOptions.DontRequireReceiver);

		charClass = CharacterClassData.characterClasses[avt[0]];

		// The corner and its count appear only when more than one copy of this card is available;
		// a count of 2, for example, shows "2".
		if (charClass.currentAvailability[avt[1]]<=1) {
			corner.SetActive (false);
		} else {
			corner.SetActive (true);	
		cornerImage.color = ColorHelper.ReturnRibbonColor(cardColor);
		doublesType.text = charClass.currentAvailability[avt[1]].ToString();


		}
							
		myCardChar.text = myClassSet.cardCharList [avt [1]];


		string perkWithValue = myClassSet.cardInfo;
		// Replaces the @value token with the class perk factor. Classes that use names show the
		// character's name instead.
		perkWithValue = perkWithValue.Replace ("@value", myClassSet.perkFactor.ToString ());

		if (myClassSet.useNamesForClassname) {
		   
			perkWithValue = 	myClassSet.characterNames [avt [1]];	

		}
		
		myClassPerk.text = perkWithValue;


		if (cardRibbon!= null)
			cardRibbon.RefreshRibbon();

	}
	public void SpawnCardAvatar(){
		cardAvatar.SpawnAvatar(avt);
		cardAvatar.RevealMaterial();
	}
}
