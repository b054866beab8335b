/*
 * Plays pachinko through host commands and checks the drop flow, the store for paid drops and the
 * payout rules. Boot and BootAndDrop bring the game to a coin ready to fall, and Place moves the
 * coin's rigidbody to a chosen spot with a sideways speed. Land steps frames until the GUI reaches
 * its result state. Payouts are read from the static PachinkoPin score and power-up counts, the
 * cart multiplier and CoinBank, then compared with the saved bank prefs. Several tests force a pin
 * type or a score before landing to check one rule at a time.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs: a free pachinko drop and paid drops, and the payout rules they rest on.</summary>
public class PachinkoTests
{
	/// <summary>Boots with the first-play tutorial done (it hides the start screen's buttons) and comes to the start screen.</summary>
	static HostCommands Boot(string prefsLines = "")
	{
		return TestGame.BootWith("i\tJumping\t1\n" + prefsLines, 200);
	}

	/// <summary>Enters pachinko with the start screen's button, skips the intro and drops the coin.</summary>
	static HostCommands BootAndDrop()
	{
		HostCommands host = Boot();
		TestGame.Type(host, "click PachinkoButton", "frames 60", "click SkipIntroArea", "click PachinkoDropButton");
		return host;
	}

	static GUIPachinko Gui => GUIPachinko.Instance;
	static Rigidbody Coin => DropPachinkoCoin.Instance.coinRB;

	/// <summary>Steps frames until the coin has landed in a cart or on the ground.</summary>
	static void Land()
	{
		// Steps one frame at a time for at most 900 frames; the assert below fails a coin that
		// never lands.
		for (int i = 0; i < 900 && Gui.pachinkoState != GUIPachinko.State.result; i++)
			TestGame.Frames(1);
		Assert.Equal(GUIPachinko.State.result, Gui.pachinkoState);
	}

	static void Place(Vector3 position, float speedX)
	{
		Coin.transform.position = position;
		// Only the x speed is set, so any earlier fall speed is cleared.
		Coin.velocity = new Vector3(speedX, 0f, 0f);
	}

	static string Text(string path) => GameObject.Find(path).GetComponent<TMPro.TMP_Text>().text;

	[Fact]
	public void AFreeDropFallsThroughThePinsLandsAndPaysItsCoinsAndCherriesSaved()
	{
		HostCommands host = Boot();
		TestGame.Type(host, "click PachinkoButton", "frames 60");
		Assert.Equal(PachinkoController.Pachinko.setComplete, PachinkoController.FORCEMODE);
		// The drop button only shows once the intro is over.
		TestGame.Type(host, "click PachinkoDropButton");
		// Clicking drop during the intro changes nothing: the state stays intro and the coin stays
		// kinematic.
		Assert.Equal(GUIPachinko.State.intro, Gui.pachinkoState);
		Assert.True(Coin.isKinematic);

		TestGame.Type(host, "click SkipIntroArea", "frames 20", "click PachinkoDropButton");
		Land();

		int earned = GUIPachinko.pachinkoCoinsEarned;
		Assert.True(PachinkoPin.score > 0);
		// Coins earned are the pin score times the GUI multiplier. The bank started empty, so it
		// holds exactly that amount, which is also saved under bank.coins.
		Assert.Equal(Gui.multiplier * PachinkoPin.score, earned);
		Assert.Equal(earned, (int)CoinBank.COINS);
		Assert.Equal(earned, PlayerPrefsX.GetLong("bank.coins"));
		Assert.Equal((int)PachinkoPin.powerUp, PlayerPrefsX.GetLong("bank.powerUps"));

		TestGame.Frames(240);
		Assert.Equal(earned.ToString(), Text("PACHINKO_GUI/Result/BothEnd/CoinsWon"));
		Assert.False(string.IsNullOrEmpty(Text("PachinkoGuy/PachinkoBubble")));

		TestGame.Type(host, "click PachinkoBack", "frames 60");
		Assert.Equal(ScenesManager.GScenes.game, ScenesManager.Instance.currentScene);
	}

	[Fact]
	public void BuyingDropsAddsNoneUnpaidAndFiveWhenPaidThenTheDropSpendsOne()
	{
		HostCommands host = Boot();
		TestGame.Type(host, "click PachinkoBuyButton", "frames 60");
		Assert.Equal(GUIPachinko.State.buy, Gui.pachinkoState);
		Assert.Null(GameObject.Find("BuyPachinko/UseDrop"));

		TestGame.Type(host, "click BuyDrops", "frames 5");
		// A purchase that is not marked paid adds no drops and leaves the buy screen open.
		Assert.Equal(0, (int)CoinBank.COINCHINKODROPS);
		Assert.Equal(GUIPachinko.State.buy, Gui.pachinkoState);

		UM_InAppPurchaseManager.MarkNextPurchasePaid("coinchinko_pack");
		TestGame.Type(host, "click BuyDrops", "frames 5");
		Assert.Equal(5, (int)CoinBank.COINCHINKODROPS);
		Assert.Equal(5, PlayerPrefsX.GetLong("bank.coinchinkoDrops"));
		Assert.Equal(GUIPachinko.State.dropWait, Gui.pachinkoState);

		TestGame.Type(host, "click PachinkoDropButton");
		// The drop is spent when the button is clicked, before the coin lands: 5 becomes 4.
		Assert.Equal(4, PlayerPrefsX.GetLong("bank.coinchinkoDrops"));
		Land();
		Assert.Equal(GUIPachinko.pachinkoCoinsEarned, PlayerPrefsX.GetLong("bank.coins"));
	}

	[Fact]
	public void WithDropsLeftUseSpendsOneOnTheDropWithoutTheStore()
	{
		HostCommands host = Boot("s\tbank.coinchinkoDrops\t2\n");
		TestGame.Type(host, "click PachinkoBuyButton", "frames 60");
		// With drops in stock, the screen offers UseDrop instead of the store button.
		Assert.Null(GameObject.Find("BuyPachinko/BuyDrops"));

		TestGame.Type(host, "click UseDrop", "frames 5", "click PachinkoDropButton");
		Assert.Equal(1, PlayerPrefsX.GetLong("bank.coinchinkoDrops"));
		Assert.False(PachinkoController.paidDrop);
		Land();
	}

	[Fact]
	public void LeavingTheBuyScreenByBackKeepsTheNextFreeDropFree()
	{
		HostCommands host = Boot("s\tbank.coinchinkoDrops\t2\n");
		TestGame.Type(host, "click PachinkoBuyButton", "frames 60", "key Escape", "frames 1", "keyup Escape", "frames 60",
			"click PachinkoButton", "frames 60", "click SkipIntroArea", "click PachinkoDropButton");

		// The free drop went ahead while the 2 bought drops stayed untouched.
		Assert.Equal(GUIPachinko.State.drop, Gui.pachinkoState);
		Assert.Equal(2, PlayerPrefsX.GetLong("bank.coinchinkoDrops"));
	}

	[Theory]
	[InlineData("Cart0/cartCollider", 0f, true)]
	[InlineData("groundCollider", 5f, false)]
	public void OnlyACartCatchMultipliesTheScore(string target, float dx, bool multiplied)
	{
		BootAndDrop();
		// dx moves the spot 5 units aside from the ground collider's centre, and the coin starts 1
		// unit above the target with no speed.
		Place(GameObject.Find(target).transform.position + new Vector3(dx, 1f, 0f), 0f);
		PachinkoPin.score = 7;
		Land();

		// Worked example: a forced score of 7 caught by a cart with the default multiplier 2 pays
		// 14; on the ground it pays 7.
		int expected = multiplied ? 7 * PachinkoCartMultiplier.multiplier : 7;
		Assert.Equal(multiplied ? 14 : 7, expected);
		Assert.Equal(expected, GUIPachinko.pachinkoCoinsEarned);
		Assert.Equal(expected, (int)CoinBank.COINS);
	}

	[Theory]
	[InlineData(PachinkoPin.Pin.coin)]
	[InlineData(PachinkoPin.Pin.superCoin)]
	[InlineData(PachinkoPin.Pin.cherry)]
	[InlineData(PachinkoPin.Pin.shoppingCart)]
	[InlineData(PachinkoPin.Pin.card)]
	public void ACoinHittingAPinPaysByItsType(PachinkoPin.Pin type)
	{
		BootAndDrop();
		PachinkoPin pin = GameObject.Find("Pin8_1").GetComponentInChildren<PachinkoPin>();
		// The coin case uses the pin as InitPachinkoCoins leaves it; the other cases change its
		// type.
		pin.InitPachinkoCoins();
		switch (type)
		{
			case PachinkoPin.Pin.superCoin: pin.MakeSuperCoin(); break;
			case PachinkoPin.Pin.cherry: pin.MakeCherry(); break;
			case PachinkoPin.Pin.shoppingCart: pin.MakeShoppingCart(); break;
			case PachinkoPin.Pin.card: pin.MakeCard(); break;
		}
		// Set down gently just above the pin, sliding sideways off it.
		Place(pin.transform.position + new Vector3(-0.3f, 0.55f, 0f), 2f);
		TestGame.Frames(30);

		// The coin-doubler class doubles coin pins: a plain coin scores 2 for that class and 1
		// otherwise, and a super coin scores PACHINKO_SUPERCOINVALUE times that.
		int doubler = GUIPachinko.playerAVT[0] == CharacterClassData.Instance.coinDoublerClass ? 2 : 1;
		int score = type == PachinkoPin.Pin.coin ? doubler : type == PachinkoPin.Pin.superCoin ? (int)GameSettings.PACHINKO_SUPERCOINVALUE * doubler : 0;
		Assert.Equal(score, (int)PachinkoPin.score);
		Assert.Equal(type == PachinkoPin.Pin.cherry ? 1 : 0, (int)PachinkoPin.powerUp);
		// A shopping-cart pin raises the cart multiplier from 2 to 4.
		Assert.Equal(type == PachinkoPin.Pin.shoppingCart ? 4 : 2, (int)PachinkoCartMultiplier.multiplier);
		Assert.Equal(type == PachinkoPin.Pin.card, (bool)Gui.pachinkoCardUnlocked);
	}

	[Fact]
	public void ACardHitUnlocksACardSavedAndShowsTheUnlockedPanel()
	{
		BootAndDrop();
		PachinkoPin pin = GameObject.Find("Pin8_1").GetComponentInChildren<PachinkoPin>();
		pin.MakeCard();
		Place(pin.transform.position + new Vector3(-0.3f, 0.55f, 0f), 2f);
		Land();
		Assert.Equal(1, (int)Gui.multiplier);
		TestGame.Frames(150);

		// ACHIEVEMENTUNLOCK holds the unlocked card as a class index and a card index within that
		// class's availability array.
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] card = CharacterBank.ACHIEVEMENTUNLOCK;
		CharacterClassDataSet set = CharacterClassData.characterClasses[card[0]];
		Assert.Equal(1, set.currentAvailability[card[1]]);
		Assert.Equal(1, PlayerPrefsX.GetIntArray("currentAvailability" + set.prefsFileName)[card[1]]);
		Assert.True(GuiOverlayWindowManager.Instance.panels[(int)GuiOverlayWindowManager.Panel.characterUnlocked].activeInHierarchy);
	}

	[Theory]
	[InlineData(0, PachinkoController.Pachinko.firstRun)]
	[InlineData(3, PachinkoController.Pachinko.gift)]
	public void AFirstPresentIsAFirstRunOfSuperCoinsOnly(int presentsBefore, PachinkoController.Pachinko mode)
	{
		Boot("i\tpresents.received\t" + presentsBefore + "\n");
		PresentManager.ClaimPresent();
		TestGame.Frames(60);

		// With no presents received before, the claimed one is a first run; with 3 before, it is a
		// gift.
		Assert.Equal(mode, PachinkoController.FORCEMODE);
		if (mode != PachinkoController.Pachinko.firstRun)
			return;
		// Each first-run board has at least one super coin and only coin or super-coin pins.
		foreach (PachinkoStory board in Gui.pachinkoController.pachinkoElements)
		{
			Assert.Contains(board.coins, p => p.pinType == PachinkoPin.Pin.superCoin);
			Assert.All(board.coins, p => Assert.True(p.pinType == PachinkoPin.Pin.superCoin || p.pinType == PachinkoPin.Pin.coin));
		}
	}

	[Fact]
	public void ACoinTallyStillCountingTakesOnASecondAmount()
	{
		BootAndDrop();
		Land();
		GUICoinsPachinko tally = GameObject.Find("EndCoins").GetComponent<GUICoinsPachinko>();
		// Waits, for at most 300 frames, until the tally has points still to count.
		for (int i = 0; i < 300 && tally.pointsToAdd == 0; i++)
			TestGame.Frames(1);
		// The 5 is added while counting is under way, and the final text must show both amounts
		// summed.
		tally.SendMessage("AddToVisualScore", 5);
		TestGame.Frames(1500);
		Assert.Equal((GUIPachinko.pachinkoCoinsEarned + 5).ToString(), Text("PACHINKO_GUI/Result/EndCoins"));
	}
}
