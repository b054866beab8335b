using System;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card screens of "Progress": the collection (GUIScenes[0]) with its set rows and the card detail,
/// the single reveal (1), the doubles selection (2), the no-doubles reveal (3) and the full-set reveal (4);
/// the prefabs they clone (set row, reveal card, detail card, ribbons) and the start screen's card buttons.
/// </summary>
public static class CollectionScreens
{
	static GameObject detailCard;

	/// <summary>GUIScenes[0]: GuiCardCollection over a scroll view of set rows, the counter, the buttons and the detail panel.</summary>
	public static GameObject Collection(Transform c)
	{
		Ribbons(c.parent.GetComponent<MaterialProvider>());
		GameObject root = Make.Ui("CARDCOLLECTION", c);
		Transform r = root.transform;
		GuiCardCollection gui = root.Add<GuiCardCollection>();
		gui.aniRewindList = new DOTweenAnimation[0];

		GameObject view = Make.Ui("ScrollView", r);
		ScrollRect scroll = view.Add<ScrollRect>();
		view.Add<RectTransScaler>().scrollRect = scroll;
		GameObject content = Make.Ui("Content", view.transform);
		scroll.content = (RectTransform)content.transform;
		PlaceCardSets place = content.Add<PlaceCardSets>();
		place.cardSetPrefab = SetRow();
		place.specialsObjects = new GameObject[0];
		var groups = (MaterialProvider.AVATARGROUPS[])Enum.GetValues(typeof(MaterialProvider.AVATARGROUPS));
		place.showOrder = new string[groups.Length - 1];
		for (int i = 1; i < groups.Length; i++)
			place.showOrder[i - 1] = groups[i].ToString();

		Make.Text("Unlocked", r).gameObject.Add<GUI_CollectionUnlocked>();
		GameObject buy = Button("CollectionBuyCard", r);
		buy.Add<GUIButtonCardForCoinsCollectionToSingleReveal>().sourceLocation = CharacterBank.bpurchaseSourceLocation.collection;
		Make.Text("Price", buy.transform).gameObject.Add<GUI_CardCoinCost>();
		GameObject trade = Button("CollectionTradeIn", r);
		trade.Add<GUIButtonCollectionToDoublesSelection>();
		Label(trade.transform, "collection_GUI_button_tradeIn");
		Button("CollectionPlay", r).Add<GUI_ToGame>();
		Button("CollectionBack", r).Add<GUI_GlobalBack>();

		gui.collectionBubble = Make.Ui("CollectionBubble", r, typeof(Image));
		gui.tmPro = Make.Text("Text", gui.collectionBubble.transform);
		gui.detailHint = Make.Ui("DetailHint", r);
		Label(gui.detailHint.transform, "collection_GUI_tapHint");
		gui.detailPanel = DetailPanel(r);
		return root;
	}

	/// <summary>The detail panel: CardDetailMain with the card attach, the class info, the swipe sensor and the close button.</summary>
	static GameObject DetailPanel(Transform r)
	{
		GameObject panel = Make.Ui("DetailPanel", r);
		Transform t = panel.transform;
		CardDetailMain main = panel.Add<CardDetailMain>();
		main.cardAvt = new[] { 1, 0 };
		main.cardPanel = Make.Ui("CardPanel", t).transform;
		main.cardPanelAttach = Make.Ui("CardAttach", main.cardPanel).transform;
		main.localXOffset = 300f;
		main.tweenEase = Ease.OutQuad;
		main.tweenEaseOut = Ease.InQuad;

		GameObject info = Make.Ui("InfoPanel", t);
		main.infoPanel = info.transform;
		CardDetail_Info ci = info.Add<CardDetail_Info>();
		ci.tUnlock = Make.Text("Unlocked", info.transform);
		ci.tClass = Make.Text("Class", info.transform);
		ci.tInfo = Make.Text("Info", info.transform);
		ci.tHint = Make.Text("Hint", info.transform);
		ci.ribbonImage = Make.Ui("Ribbon", info.transform).Add<Image>();
		ci.panelImage = Make.Ui("Panel", info.transform).Add<Image>();
		ci.subPanelImage = Make.Ui("SubPanel", info.transform).Add<Image>();
		ci.lotteryHint = Make.Ui("LotteryHint", info.transform);
		ci.classLockedRoot = Make.Ui("ClassLocked", info.transform);
		ci.classLockCondition = Make.Text("Condition", ci.classLockedRoot.transform);

		// A drag that starts on the sensor (a box just in front of the GUI camera, filling its view) swipes.
		GameObject sensor = Make.Obj("SwipeSensor", t);
		sensor.tag = "Sensor";
		sensor.transform.localPosition = new Vector3(0f, 0f, 1f);
		sensor.Add<BoxCollider>().size = new Vector3(20f, 20f, 0.5f);
		GUI_DetailSwipe swipe = panel.Add<GUI_DetailSwipe>();
		swipe.swipeHelp = Make.Ui("SwipeHelp", t).transform;

		Button("CloseDetail", t).Add<GUI_Button_CloseDetail>();
		panel.SetActive(false);
		return panel;
	}

	/// <summary>One row of the collection (PlaceCardSets.cardSetPrefab): four card slots, reward and buy buttons, the lock condition.</summary>
	static CardSet SetRow()
	{
		GameObject go = Make.Prefab("CardSet", typeof(RectTransform));
		Transform t = go.transform;
		CardSet set = go.Add<CardSet>();
		go.Add<CollectionRowName>();
		set.cards = new CollectorsCard[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject card = Make.Ui("Card", Make.Ui("Slot" + i, t).transform);
			set.cards[i] = card.Add<CollectorsCard>();
			Face(set.cards[i], card.transform);
			card.Add<CardOffsets>();
		}
		set.rewardButton = Button("RewardButton", t);
		set.rewardButton.GetComponent<Button>().onClick.AddPersistentListener(set, "ClaimRewardPress");
		Label(set.rewardButton.transform, "collection_GUI_button_claimReward");
		set.buyButton = Button("BuyButton", t);
		CardSetBuyButton buy = set.buyButton.Add<CardSetBuyButton>();
		buy.rootGo = set.buyButton;
		buy.pricing = Make.Text("Price", set.buyButton.transform);
		set.buyButton.GetComponent<Button>().onClick.AddPersistentListener(set, "PurchaseClick");
		set.condition = Make.Ui("Condition", t);
		set.conditionText = Make.Text("Text", set.condition.transform);
		return set;
	}

	/// <summary>The face every card kind shares (inspector fields of the same names): avatar, texts, duplicate corner, mission.</summary>
	static void Face(Component card, Transform t)
	{
		CardAvatar avatar = t.gameObject.Add<CardAvatar>();
		avatar.attach = Make.Obj("Avatar", t).transform;
		Image image = Make.Ui("CardImage", t).Add<Image>();
		avatar.tintImages = new[] { image };
		Make.Set(card, "cardAvatar", avatar);
		Make.Set(card, "myClassName", Make.Text("ClassName", t));
		Make.Set(card, "myCardChar", Make.Text("Character", t));
		Make.Set(card, "myClassPerk", Make.Text("Perk", t));
		GameObject corner = Make.Ui("Corner", t);
		Make.Ui("cardCorner", corner.transform).Add<Image>();
		Make.Set(card, "corner", corner);
		Make.Set(card, "doublesType", Make.Text("Count", corner.transform));
		if (card.GetType().GetField("mission") != null)
		{
			GameObject mission = Make.Ui("Mission", t);
			Make.Set(card, "missionGO", mission);
			Make.Set(card, "mission", Make.Text("Progress", mission.transform));
			Make.Set(card, "cardImage", image);
		}
	}

	/// <summary>The ribbon prefabs of MaterialProvider get their CardRibbons with a text and an image.</summary>
	static void Ribbons(MaterialProvider mp)
	{
		foreach (GameObject go in new[] { mp.newRibbonPrefab, mp.newRibbonDetailPrefab })
		{
			CardRibbons ribbon = go.Add<CardRibbons>();
			ribbon.ribbonText = Make.Text("Text", go.transform);
			ribbon.ribbonImage = Make.Ui("Image", go.transform).Add<Image>();
		}
	}

	/// <summary>PoolHelper.detailCard: the big card of the detail panel, spawned from pool "Assets".</summary>
	public static GameObject DetailCard()
	{
		if (detailCard != null)
			return detailCard;
		detailCard = Make.Prefab("DetailCard", typeof(RectTransform));
		CollectorsCardDetail card = detailCard.Add<CollectorsCardDetail>();
		card.rotateRoot = Make.Ui("RotateRoot", detailCard.transform).transform;
		Face(card, card.rotateRoot);
		card.bubble = Make.Ui("Bubble", detailCard.transform);
		card.bubbleText = Make.Text("Text", card.bubble.transform);
		card.useButton = Button("DetailPlay", detailCard.transform).transform;
		card.useButton.gameObject.Add<GUI_ToGameFromDetail>();
		card.addButton = Make.Ui("AddButton", detailCard.transform).transform;
		return detailCard;
	}

	/// <summary>A reveal card (GUISingleRevealScene and the other reveals): the root, and its child "RevealCard" with RevealControl.</summary>
	static GameObject RevealCardPrefab(string name, RevealCard.CardType type)
	{
		GameObject go = Make.Prefab(name, typeof(RectTransform));
		GameObject face = Make.Ui("RevealCard", go.transform);
		RevealCard card = face.Add<RevealCard>();
		card.cardType = type;
		Face(card, face.transform);
		card.speechbubble = Make.Ui("Bubble", face.transform);
		card.bubbleText = Make.Text("Text", card.speechbubble.transform);
		card.fakePriceButton = Make.Ui("FakePrice", face.transform);
		RevealControl control = face.Add<RevealControl>();
		control.turnSystems = control.doneSystems = new ParticleSystem[0];
		control.initTweens = control.waitWiggleTweens = control.doneTweens = new DOTweenAnimation[0];
		// The turn's animation events: half way the card is turned (OnDoneTurn), then it settles (OnDoneRealTurn).
		control.turnTweens = new[] { Turn(face, control, "Turn", 0.4f, "OnDoneTurn"), Turn(face, control, "Settle", 0.8f, "OnDoneRealTurn") };
		return go;
	}

	static DOTweenAnimation Turn(GameObject face, RevealControl control, string name, float duration, string doneMethod)
	{
		DOTweenAnimation ani = Make.Obj(name, face.transform).Add<DOTweenAnimation>();
		ani.target = face.transform;
		ani.animationType = DOTweenAnimationType.Scale;
		ani.optionalBool0 = true;
		ani.endValueFloat = 1f;
		ani.duration = duration;
		ani.autoPlay = ani.autoKill = false;
		ani.hasOnComplete = true;
		ani.onComplete.AddPersistentListener(control, doneMethod);
		return ani;
	}

	/// <summary>GUIScenes[1]: three cards to choose from at Attach1..3; afterwards to the collection, play, claim or trade in.</summary>
	public static GameObject SingleReveal(Transform c)
	{
		GameObject root = Make.Ui("SINGLEREVEAL", c);
		Transform r = root.transform;
		GUISingleRevealScene scene = root.Add<GUISingleRevealScene>();
		for (int i = 1; i <= 3; i++)
			Make.Ui("Attach" + i, r).transform.localPosition = new Vector3((i - 2) * 300f, 0f, 0f);
		scene.revealCardPrefab = RevealCardPrefab("RevealCardCoins", RevealCard.CardType.coins);
		scene.revealFirstCardPrefab = RevealCardPrefab("RevealCardFirst", RevealCard.CardType.firstCard);
		scene.flashAni = Flash(r);
		scene.detailHint = Make.Ui("RevealDetailHint", r);
		scene.guiElementsStart = new[] { Label(r, "reveal_GUI_headline_selectCard") };
		GameObject claim = Button("RevealClaimReward", r);
		claim.GetComponent<Button>().onClick.AddListener(scene.ClaimRewardPress);
		claim.Add<GUIClaimRewardButtonReveal>();
		GameObject trade = Button("RevealTradeIn", r);
		trade.Add<GUIButtonSingleCardRevealToDoublesSelection>();
		scene.guiElements = new[] { ResultToCollection("RevealToCollection", r, () => ScenesManager.Instance.SingleCardRevealToCollection()), ResultPlay("RevealPlay", r), claim, trade };
		return root;
	}

	/// <summary>GUIScenes[2]: four slots each holding one spare copy, the confirm button, the trade-in chance and its raise.</summary>
	public static GameObject DoublesSelection(Transform c)
	{
		GameObject root = Make.Ui("DOUBLESSELECTION", c);
		Transform r = root.transform;
		GUIDoublesSelection gui = root.Add<GUIDoublesSelection>();
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = Make.Ui("Double" + i, r, typeof(Image));
			Face(slot.Add<DoublesSelectCard>(), slot.transform);
		}
		// Confirm: the trade-in (onClick) and the way to the no-doubles reveal.
		GameObject confirm = Button("TradeInConfirm", r);
		confirm.GetComponent<Button>().onClick.AddListener(gui.CallTradeIn);
		confirm.Add<GUIButtonDoublesSelectionToRevealNoDoubles>();
		Label(confirm.transform, "doubles_GUI_button_tradeIn");
		Label(r, "doubles_GUI_selectDuplicates");

		GameObject raise = Make.Ui("RaiseChance", r);
		GUIButtonIncreasePercentageTradeIn inc = raise.Add<GUIButtonIncreasePercentageTradeIn>();
		inc.button = Button("RaiseChanceButton", raise.transform).GetComponent<Button>();
		inc.button.onClick.AddListener(inc.BuyIncrease);
		inc.cost = Make.Text("Cost", inc.button.transform);
		inc.increase = Make.Text("Increase", inc.button.transform);
		inc.chance = Make.Ui("Chance", raise.transform);
		Make.Text("Percent", inc.chance.transform).gameObject.Add<GUI_Duplicates_percentage>();
		inc.particles = Make.Obj("Plus", raise.transform).Add<ParticleSystem>();
		Button("DoublesBack", r).Add<GUI_GlobalBack>();
		return root;
	}

	/// <summary>GUIScenes[3]: one card at Attach2, dealt by the trade-in (or an award).</summary>
	public static GameObject NoDoublesReveal(Transform c)
	{
		GameObject root = Make.Ui("NODOUBLESREVEAL", c);
		Transform r = root.transform;
		GUIRevealSceneNoDouble scene = root.Add<GUIRevealSceneNoDouble>();
		Make.Ui("Attach2", r);
		scene.revealCardPrefab = RevealCardPrefab("RevealCardNoDupe", RevealCard.CardType.noDupe);
		scene.guiElementsStart = new GameObject[0];
		GameObject claim = Button("NoDoublesClaimReward", r);
		claim.GetComponent<Button>().onClick.AddListener(scene.ClaimRewardPress);
		claim.Add<GUIClaimRewardButtonReveal>();
		scene.guiElements = new[] { ResultToCollection("NoDoublesToCollection", r, () => ScenesManager.Instance.NoDoublesRevealToCollection()), ResultPlay("NoDoublesPlay", r), claim };
		return root;
	}

	/// <summary>GUIScenes[4]: the bought set dealt into attach4..attach1, the coin rain of the coin doubler, the result buttons.</summary>
	public static GameObject FullSetReveal(Transform c)
	{
		GameObject root = Make.Ui("FULLSETREVEAL", c);
		Transform r = root.transform;
		GUIRevealFullSet scene = root.Add<GUIRevealFullSet>();
		scene.revealCardPrefab = RevealCardPrefab("RevealCardSet", RevealCard.CardType.set);
		scene.cardSet = Make.Ui("FullSetCards", r);
		for (int i = 1; i <= 4; i++)
			Make.Ui("attach" + i, scene.cardSet.transform).transform.localPosition = new Vector3((i - 2.5f) * 250f, 0f, 0f);
		SpawnBonusCoins coins = Make.Ui("BonusCoins", r).Add<SpawnBonusCoins>();
		coins.left = Make.Ui("Left", coins.transform);
		coins.left.transform.localPosition = new Vector3(-500f, 600f, 0f);
		coins.right = Make.Ui("Right", coins.transform);
		coins.right.transform.localPosition = new Vector3(500f, 600f, 0f);
		coins.bonusCoinsType = Make.Ui("BonusType", coins.transform);
		scene.guiElementsStart = new GameObject[0];
		GameObject claim = Button("FullSetClaimReward", r);
		claim.GetComponent<Button>().onClick.AddListener(scene.ClaimRewardPress);
		claim.Add<GUIClaimRewardButtonReveal>();
		scene.guiElements = new[] { ResultToCollection("FullSetToCollection", r, () => ScenesManager.Instance.RevealFullSetToCardSet()), ResultPlay("FullSetPlay", r), claim };
		return root;
	}

	/// <summary>The start screen's way into the cards: the collection, and a card for coins.</summary>
	public static void StartButtons(Transform start)
	{
		Button("StartToCollection", start).Add<GUI_ToCardCollection>();
		GameObject buy = Button("StartBuyCard", start);
		buy.Add<GUIButtonCardForCoinsGameToSingleReveal>();
		Make.Text("Price", buy.transform).gameObject.Add<GUI_CardCoinCost>();
	}

	/// <summary>A result button's way to the collection: the ScenesManager step wired as the inspector's onClick.</summary>
	static GameObject ResultToCollection(string name, Transform r, UnityEngine.Events.UnityAction toCollection)
	{
		GameObject go = Button(name, r);
		go.GetComponent<Button>().onClick.AddListener(toCollection);
		return go;
	}

	static GameObject ResultPlay(string name, Transform r)
	{
		GameObject go = Button(name, r);
		go.Add<GUI_ToGameFromReveal>();
		return go;
	}

	static DOTweenAnimation Flash(Transform r)
	{
		DOTweenAnimation ani = Make.Ui("Flash", r, typeof(Image)).Add<DOTweenAnimation>();
		ani.animationType = DOTweenAnimationType.Fade;
		ani.endValueFloat = 0f;
		ani.duration = 0.3f;
		ani.autoPlay = ani.autoKill = false;
		return ani;
	}

	static GameObject Label(Transform parent, string key)
	{
		GameObject go = Make.Text("Label", parent).gameObject;
		go.Add<TranslatedText>().translationId = key;
		return go;
	}

	static GameObject Button(string name, Transform parent) => Make.Ui(name, parent, typeof(Image), typeof(Button));
}

/// <summary>A set row is named after its class once PlaceCardSets has set it, as "Set_CATS" (for clicks by name).</summary>
public class CollectionRowName : MonoBehaviour
{
	void Start()
	{
		name = "Set_" + (MaterialProvider.AVATARGROUPS)GetComponent<CardSet>().characterClass;
	}
}
