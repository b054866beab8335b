/*
 * Tests the card collection. Each test boots with prefs lines that seed card counts, coins and
 * flags, clicks through screens by object name, and checks the scene, UI objects and what was
 * written back to PlayerPrefs. Saved card counts live per group as an int array under
 * "currentAvailability" plus the group name, holding one copy count per card of the set's four.
 * Saved reads those arrays, while Row reads the live set row on screen. Purchases go through
 * UM_InAppPurchaseManager, which a test marks as paid or owned before the click that triggers
 * them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using G = ScenesManager.GScenes;

/// <summary>Jobs: the card collection, buying and revealing cards, trading doubles, set rewards and purchases.</summary>
public class CollectionTests
{
	/// <summary>
	/// The group enums as ints, for comparing with avt[0] and characterClass.
	/// </summary>
	const int Fashion = (int)MaterialProvider.AVATARGROUPS.FASHION, Cats = (int)MaterialProvider.AVATARGROUPS.CATS;

	/// <summary>
	/// Boots to the start screen with the given prefs, opens the collection, and allows 60 frames
	/// for the switch.
	/// </summary>
	static HostCommands ToCollection(string prefsLines)
	{
		HostCommands host = ScreensTests.BootToStartScreen(prefsLines);
		TestGame.Type(host, "click StartToCollection", "frames 60");
		return host;
	}

	/// <summary>
	/// Single throws if no set row, or more than one, has that class, so each group must appear
	/// exactly once in PlaceCardSets.cardSetList.
	/// </summary>
	static CardSet Row(int group) => PlaceCardSets.cardSetList.Single(s => s.characterClass == group);

	/// <summary>
	/// Reads the saved array rather than the live class data, so asserts see what was actually
	/// persisted.
	/// </summary>
	static int[] Saved(string group) => PlayerPrefsX.GetIntArray("currentAvailability" + group);

	[Fact]
	public void TheCollectionShowsWhatTheSavedDataSays()
	{
		// CATS 1,2,1,1 owns all four cat cards in five copies. FASHION 1,0,0,3 owns cards 0 and 3
		// in four copies. The unlocked count therefore counts distinct cards, not copies.
		ToCollection("s\tcurrentAvailabilityCATS\t1,2,1,1\ns\tcurrentAvailabilityFASHION\t1,0,0,3\n");

		Assert.Equal(G.cardCollection, ScenesManager.Instance.currentScene);
		// Two town folks from the start, four cats and two fashion geeks.
		Assert.StartsWith("8/100 ", GameObject.Find("CARDCOLLECTION/Unlocked").GetComponent<TMPro.TMP_Text>().text);
		// Fashion card 0 is owned once, card 1 not at all, and card 3 three times.
		CollectorsCard owned = Row(Fashion).cards[0], missing = Row(Fashion).cards[1], triple = Row(Fashion).cards[3];
		Assert.True(owned.cardAvailable);
		Assert.False(missing.cardAvailable);
		Assert.Equal(GuiColorProvider.Instance.unavailableCardsColor, missing.cardAvatar.tintImages[0].color);
		// The corner stays hidden on a single copy but shows on cat card 1, which has two copies.
		// The three copies of fashion card 3 appear as "3".
		Assert.False(owned.corner.activeSelf);
		Assert.Equal("3", triple.doublesType.text);
		Assert.True(Row(Cats).cards[1].corner.activeSelf);
		Assert.Equal("A Cat", Row(Cats).cards[0].myClassPerk.text);
		// A SUPERHEROES card with no saved progress shows its mission as 0 of 5.
		Assert.Equal("0/5", Row((int)MaterialProvider.AVATARGROUPS.SUPERHEROES).cards[0].mission.text);
	}

	/// <summary>
	/// Only the complete cat set whose reward is not yet taken shows the reward button. Only the
	/// cat set missing one card (1,1,0,1) shows the buy button. ALIENS with no cards and TOWNFOLKS
	/// with two cards show neither button.
	/// </summary>
	[Theory]
	[InlineData("CATS", "1,1,1,1", "", true, false)]
	[InlineData("CATS", "1,1,1,1", "i\tsetRewardTakenCATS\t1\n", false, false)]
	[InlineData("CATS", "1,1,0,1", "", false, true)]
	[InlineData("ALIENS", "0,0,0,0", "", false, false)]
	[InlineData("TOWNFOLKS", "1,1,0,0", "", false, false)]
	public void ASetShowsItsRewardOnlyWhenCompleteAndUnclaimedAndItsBuyButtonOnlyWhenBuyable(string group, string owned, string more, bool reward, bool buy)
	{
		ToCollection("s\tcurrentAvailability" + group + "\t" + owned + "\n" + more);

		// Enum.Parse turns the group name into the group's number, which is used to find its row.
		CardSet row = Row((int)System.Enum.Parse<MaterialProvider.AVATARGROUPS>(group));
		Assert.Equal(reward, row.rewardButton.activeSelf);
		Assert.Equal(buy, row.buyButton.activeSelf);
	}

	[Fact]
	public void ACardOpensItsDetailSwipesThroughTheSetOrderAndCloses()
	{
		HostCommands host = ScreensTests.BootToStartScreen("s\tcurrentAvailabilityCATS\t1,2,1,1\n");
		TestGame.Type(host, "click StartToCollection", "frames 60");

		// Clicking the card in slot 1 of the cat row opens the detail for cat card 1.
		TestGame.Type(host, "click Set_CATS/Slot1/Card", "frames 30");
		GameObject panel = GuiCardCollection.Instance.detailPanel;
		Assert.True(panel.activeSelf);
		Assert.Equal(new[] { Cats, 1 }, CardDetailMain.Instance.cardAvt);
		CardDetail_Info info = panel.GetComponentInChildren<CardDetail_Info>();
		Assert.Equal("EXPENSIVE CATS", info.tClass.text);
		// "4/4" because all four cat cards are owned in this state.
		Assert.StartsWith("4/4 ", info.tUnlock.text);
		Assert.Equal("CAT-R-PILLAR", panel.GetComponentInChildren<CollectorsCardDetail>().myClassPerk.text);

		// A drag to the left goes to the next card, to the right to the previous; past the first card of a set is the last of the set before.
		TestGame.Type(host, "swipe 960 540 -400 0", "frames 30");
		Assert.Equal(new[] { Cats, 2 }, CardDetailMain.Instance.cardAvt);
		// From cat card 2, three swipes to the right go to cat card 1, then cat card 0, then
		// fashion card 3. This shows that the fashion set comes just before the cats in the set
		// order.
		TestGame.Type(host, "swipe 960 540 400 0", "frames 30", "swipe 960 540 400 0", "frames 30", "swipe 960 540 400 0", "frames 30");
		Assert.Equal(new[] { Fashion, 3 }, CardDetailMain.Instance.cardAvt);
		Assert.Equal("FASHION GEEKS", info.tClass.text);

		// Closing the detail hides the panel but stays on the collection scene.
		TestGame.Type(host, "click CloseDetail", "frames 5");
		Assert.False(panel.activeSelf);
		Assert.Equal(G.cardCollection, ScenesManager.Instance.currentScene);
	}

	[Fact]
	public void BuyingACardForCoinsUnlocksTheChosenCardAndSpendsAHundredCoins()
	{
		HostCommands host = ScreensTests.BootToStartScreen("s\tbank.coins\t250\n");
		TestGame.Type(host, "click StartBuyCard", "frames 60");
		Assert.Equal(G.singleReveal, ScenesManager.Instance.currentScene);
		RevealCard chosen = GameObject.Find("RevealCard").GetComponent<RevealCard>();
		string group = ((MaterialProvider.AVATARGROUPS)chosen.avt[0]).ToString();
		// The count of the chosen card is read from the live data before the reveal, so the later
		// check can expect exactly one more.
		int before = CharacterClassData.characterClasses[chosen.avt[0]].currentAvailability[chosen.avt[1]];

		TestGame.Type(host, "click RevealCard", "frames 120");

		// 250 coins minus 100 leaves 150, and the bank saves that amount as the string "150".
		Assert.Equal(150, (int)CoinBank.COINS);
		Assert.Equal("150", PlayerPrefs.GetString("bank.coins"));
		Assert.Equal(before + 1, Saved(group)[chosen.avt[1]]);
		Assert.True(chosen.wasRevealed);

		// Tapped again, the revealed card opens in the collection.
		TestGame.Type(host, "click RevealCard", "frames 60");
		Assert.Equal(G.cardCollection, ScenesManager.Instance.currentScene);
		Assert.True(GuiCardCollection.Instance.detailPanel.activeSelf);
		Assert.Equal(chosen.avt, CardDetailMain.Instance.cardAvt);
	}

	/// <summary>
	/// 99 coins is one short of the price and 100 is exactly enough, so the two rows test the
	/// boundary on both sides.
	/// </summary>
	[Theory]
	[InlineData(99, false)]
	[InlineData(100, true)]
	public void TheCardForCoinsButtonTakesAClickOnlyWithAHundredCoins(int coins, bool leads)
	{
		HostCommands host = ScreensTests.BootToStartScreen("s\tbank.coins\t" + coins + "\n");
		Assert.Equal(leads, GameObject.Find("StartBuyCard").GetComponent<UnityEngine.UI.Button>().interactable);

		TestGame.Type(host, "click StartBuyCard", "frames 60");

		// Without enough coins the click does nothing and the game scene stays.
		Assert.Equal(leads ? G.singleReveal : G.game, ScenesManager.Instance.currentScene);
		// The coins are unchanged in both rows. Reaching the reveal screen spends nothing; the
		// hundred coins go only when the card is clicked, as the test above shows.
		Assert.Equal(coins, (int)CoinBank.COINS);
	}

	[Fact]
	public void ClaimingACompleteSetsRewardSavesItOnceAndLeadsToPachinko()
	{
		HostCommands host = ToCollection("s\tcurrentAvailabilityCATS\t1,2,1,1\n");

		TestGame.Type(host, "click Set_CATS/RewardButton", "frames 60");

		Assert.Equal(G.pachinko, ScenesManager.Instance.currentScene);
		// The claim opens pachinko with its forced mode set to the complete-set kind.
		Assert.Equal(PachinkoController.Pachinko.setComplete, PachinkoController.FORCEMODE);
		Assert.True(PlayerPrefsX.GetBool("setRewardTakenCATS"));
		// The saved flag is set, and PresentsBank no longer offers the cat reward, so it can be
		// taken only once.
		Assert.False(PresentsBank.Instance.ClassCompleteRewardAvailable(Cats));
	}

	[Fact]
	public void TradingInFourSparesWithAFullChanceGivesACardNotOwnedYet()
	{
		// The cats hold 7 copies (3 spares) and fashion holds 4 copies (2 spares), so 5 spares in
		// all. The trade-in chance is saved as 100.
		HostCommands host = ToCollection("s\tcurrentAvailabilityCATS\t3,2,1,1\ns\tcurrentAvailabilityFASHION\t1,0,0,3\ns\tbank.tradeInPercentage\t100\n");
		int unique = CharacterClassData.Instance.totalUniqueCharacters, total = CharacterClassData.Instance.totalCharacters;

		TestGame.Type(host, "click CollectionTradeIn", "frames 60", "click TradeInConfirm", "frames 120");

		Assert.Equal(G.noDoublesReveal, ScenesManager.Instance.currentScene);
		// Four spare copies went, one new card came.
		Assert.Equal(total - 3, CharacterClassData.Instance.totalCharacters);
		// The saved sums start at 7 + 4 = 11. Four spares go, and the new card is not a cat, since
		// all cats are owned. If it is a fashion card it adds one to the fashion sum, so that one
		// is taken off again before comparing with 7.
		Assert.Equal(11 - 4, Saved("CATS").Sum() + Saved("FASHION").Sum() - (CharacterBank.Instance.lastCard[0] == Fashion ? 1 : 0));
		Assert.Equal(unique + 1, CharacterClassData.Instance.totalUniqueCharacters);
		int[] card = CharacterBank.Instance.lastCard;
		// The new card has exactly one copy, so it was not owned before.
		Assert.Equal(1, CharacterClassData.characterClasses[card[0]].currentAvailability[card[1]]);

		TestGame.Type(host, "click NoDoublesPlay", "frames 60");
		Assert.Equal(G.game, ScenesManager.Instance.currentScene);
	}

	/// <summary>
	/// Cats 3,2,1,1 give 3 spares. Fashion 1,0,0,2 adds one more to make four, which allows the
	/// trade-in. Fashion 1,0,0,1 adds none and leaves three, which does not.
	/// </summary>
	[Theory]
	[InlineData("3,2,1,1", "1,0,0,2", true)]
	[InlineData("3,2,1,1", "1,0,0,1", false)]
	public void TheTradeInTakesFourSpareCopies(string cats, string fashion, bool possible)
	{
		HostCommands host = ToCollection("s\tcurrentAvailabilityCATS\t" + cats + "\ns\tcurrentAvailabilityFASHION\t" + fashion + "\n");
		Assert.Equal(possible, GameObject.Find("CollectionTradeIn").GetComponent<UnityEngine.UI.Button>().interactable);

		TestGame.Type(host, "click CollectionTradeIn", "frames 60");

		// With enough spares the click leads to the doubles selection; otherwise the collection
		// stays.
		Assert.Equal(possible ? G.doublesSelection : G.cardCollection, ScenesManager.Instance.currentScene);
	}

	/// <summary>
	/// The data shows a price of 500 at one earlier upgrade and 1000 at two. The coins must exceed
	/// the price, so 501 passes and 500 fails. A raise takes the chance from 5 to 25 and leaves 501
	/// − 500 = 1 coin. A failed raise leaves the chance at 5 and the coins untouched.
	/// </summary>
	[Theory]
	[InlineData(501, 1, 25, 1)]
	[InlineData(500, 1, 5, 500)]
	[InlineData(1000, 2, 5, 1000)]
	[InlineData(1001, 2, 25, 1)]
	public void RaisingTheTradeInChanceNeedsMoreCoinsThanItsPriceAndAddsTwentyPercent(int coins, int upgrades, int percent, int coinsAfter)
	{
		HostCommands host = ToCollection("s\tcurrentAvailabilityCATS\t3,2,1,1\ns\tcurrentAvailabilityFASHION\t1,0,0,3\ns\tbank.coins\t" + coins + "\ns\tbank.tradeInsUpgraded\t" + upgrades + "\n");
		TestGame.Type(host, "click CollectionTradeIn", "frames 60");

		TestGame.Type(host, "click RaiseChanceButton", "frames 5");

		Assert.Equal(percent, (int)CoinBank.TRADEINPERCENTAGE);
		Assert.Equal(coinsAfter, (int)CoinBank.COINS);
		// The saved upgrade count, read with the old count as its default, goes up by one only
		// when the raise succeeds.
		Assert.Equal(percent == 5 ? upgrades : upgrades + 1, (int)PlayerPrefsX.GetLong("bank.tradeInsUpgraded", upgrades));
	}

	[Fact]
	public void AnUnpaidSetPurchaseUnlocksNothingAndAPaidOneDealsTheFourCards()
	{
		HostCommands host = ToCollection("s\tcurrentAvailabilityFASHION\t1,0,0,3\n");

		// Without a paid purchase, the buy click leaves the scene and the saved fashion counts as
		// they were.
		TestGame.Type(host, "click Set_FASHION/BuyButton", "frames 60");
		Assert.Equal(G.cardCollection, ScenesManager.Instance.currentScene);
		Assert.Equal(new[] { 1, 0, 0, 3 }, Saved("FASHION"));

		// Marks the next purchase of this set's product, named "cardpack_" plus the group number,
		// as paid.
		UM_InAppPurchaseManager.MarkNextPurchasePaid("cardpack_" + Fashion);
		TestGame.Type(host, "click Set_FASHION/BuyButton", "frames 180");

		Assert.Equal(G.fullSetReveal, ScenesManager.Instance.currentScene);
		// Every card of the set gains one copy, so 1,0,0,3 becomes 2,1,1,4.
		Assert.Equal(new[] { 2, 1, 1, 4 }, Saved("FASHION"));
		Assert.True(PlayerPrefsX.GetBool("classPurchasedFASHION"));
		RevealCard[] dealt = ScenesManager.Instance.GUIScenes[(int)G.fullSetReveal].GetComponentsInChildren<RevealCard>();
		// The dealt reveal cards may come in any order, so their card indexes are sorted before
		// comparing with 0 to 3.
		Assert.Equal(new[] { 0, 1, 2, 3 }, dealt.Select(c => c.avt[1]).OrderBy(i => i).ToArray());
		Assert.All(dealt, c => Assert.Equal(Fashion, c.avt[0]));

		// The set is complete now: the reveal's claim button takes its reward.
		TestGame.Type(host, "click FullSetClaimReward", "frames 60");
		Assert.Equal(G.pachinko, ScenesManager.Instance.currentScene);
		Assert.True(PlayerPrefsX.GetBool("setRewardTakenFASHION"));
	}

	/// <summary>
	/// Both rows start with 10 coins. After a paid set purchase only the COINDOUBLER set ends at
	/// 510; FASHION stays at 10.
	/// </summary>
	[Theory]
	[InlineData("FASHION", 0)]
	[InlineData("COINDOUBLER", 500)]
	public void TheFullSetRevealPaysExtraCoinsOnlyForTheCoinDoublersSet(string group, int bonus)
	{
		HostCommands host = ScreensTests.BootToStartScreen("s\tbank.coins\t10\n");
		TestGame.Type(host, "click StartToCollection", "frames 60");
		UM_InAppPurchaseManager.MarkNextPurchasePaid("cardpack_" + (int)System.Enum.Parse<MaterialProvider.AVATARGROUPS>(group));

		TestGame.Type(host, "click Set_" + group + "/BuyButton", "frames 120");

		Assert.Equal(G.fullSetReveal, ScenesManager.Instance.currentScene);
		Assert.Equal(10 + bonus, (int)CoinBank.COINS);
	}

	[Theory]
	[InlineData(false, "0,0,0,0")]
	[InlineData(true, "1,1,1,1")]
	public void TheFirstStartRestoresTheSetsTheStoreReportsOwned(bool owned, string cosplay)
	{
		// Ownership is marked after the boot call but before the 60 frames in which the first
		// start runs, so the restore sees it.
		TestGame.BootWith("i\tJumping\t1\n", 0);
		if (owned)
			UM_InAppPurchaseManager.MarkOwned("cardpack_" + (int)MaterialProvider.AVATARGROUPS.COSPLAY);
		TestGame.Frames(60);

		// Owned, the cosplay set comes back with one copy of each card and is saved. Not owned, it
		// stays at zero and no key is written.
		Assert.Equal(cosplay, string.Join(",", CharacterClassData.characterClasses[(int)MaterialProvider.AVATARGROUPS.COSPLAY].currentAvailability));
		Assert.Equal(owned, PlayerPrefs.HasKey("currentAvailabilityCOSPLAY"));
	}

	[Fact]
	public void TheDebugResetOfAGroupTakesItsCardsProgressAndReward()
	{
		// Seeds the cat counts, their mission progress and a taken reward, so the reset can be
		// seen clearing all three.
		ToCollection("s\tcurrentAvailabilityCATS\t1,2,1,1\ns\tindividualConditionTargetsValuesCATS\t5,10,15,20\ni\tsetRewardTakenCATS\t1\n");

		// Called with the cat group and -1 as the card index.
		CharacterClassData.Instance.DebugUnlock(new[] { Cats, -1 });

		Assert.Equal(new[] { 0, 0, 0, 0 }, Saved("CATS"));
		Assert.Equal(new[] { 0, 0, 0, 0 }, PlayerPrefsX.GetIntArray("individualConditionTargetsValuesCATS"));
		Assert.False(PlayerPrefsX.GetBool("setRewardTakenCATS"));
	}
}
