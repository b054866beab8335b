/*
 * Checks the overlays that show only once, such as the first duplicate card, the more-players hint
 * and the power-up tip, plus the timed messenger text. Boot writes a fresh prefs file with the
 * tutorial and first card done, and BuyCard spends coins on a card and reveals it. Owning every
 * coin card makes each purchase a duplicate. Once-only flags are read from OverlayOptionsManager
 * and saved prefs, and a reboot from the same file checks that a shown overlay stays shown.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Panel = GuiOverlayWindowManager.Panel;

/// <summary>Job: the one-time overlays and the messenger.</summary>
public class OverlayTests
{
	/// <summary>Boots past the tutorial and the first card, with coins and, if asked, every card the coins can buy owned once.</summary>
	static HostCommands Boot(int coins, bool ownEveryCoinCard)
	{
		string prefs = TestGame.NewPrefsFile();
		File.WriteAllText(prefs, "i\tJumping\t1\ni\tonboarding.cardRevealed\t1\ns\tbank.coins\t" + coins + "\n");
		HostCommands host = TestGame.Boot(prefs);
		if (ownEveryCoinCard)
		{
			// Every class but the first that can be bought with coins gets all its cards marked
			// owned. Writing through the booted game and then booting again makes the next start
			// load them.
			foreach (CharacterClassDataSet set in CharacterClassData.characterClasses.Skip(1).Where(s => s.winnableViaCoinsPurchase))
				PlayerPrefsX.SetIntArray("currentAvailability" + set.prefsFileName, Enumerable.Repeat(1, set.currentAvailability.Length).ToArray());
			PlayerPrefs.Save();
			host = TestGame.Boot(prefs);
		}
		TestGame.Frames(200);
		return host;
	}

	static GameObject PanelObject(Panel panel) => GuiOverlayWindowManager.Instance.panels[(int)panel];

	static void BuyCard(HostCommands host) =>
		TestGame.Type(host, "click StartBuyCard", "frames 200", "click RevealCardCoins(Clone)/RevealCard", "frames 250");

	[Fact]
	public void TheFirstDuplicateIsExplainedOnceAndItsButtonClosesTheWindow()
	{
		HostCommands host = Boot(300, true);

		BuyCard(host);
		Assert.True(PanelObject(Panel.genericTip).activeInHierarchy);
		Assert.Equal("A duplicate!", PanelObject(Panel.genericTip).GetComponent<GUIOverlayWindowGeneric>().title.text);
		Assert.True(PlayerPrefsX.GetBool(OverlayOptionsManager.firstDuplicateUnlockedPrefsKey));

		TestGame.Type(host, "click GenericOkButton");
		Assert.False(GuiOverlayWindowManager.Instance.panelActive);
		Assert.False(PanelObject(Panel.genericTip).activeInHierarchy);

		TestGame.Type(host, "click RevealPlay", "frames 200");
		BuyCard(host);
		// Two buys at 100 coins each leave 100 of the 300, and the second duplicate opens no
		// window.
		Assert.Equal(100, (int)CoinBank.COINS);
		Assert.False(GuiOverlayWindowManager.Instance.panelActive);
	}

	[Fact]
	public void OnATouchDeviceMorePlayersIsShownOnceAfterTheOpenWindowIsClosed()
	{
		HostCommands host = Boot(300, true);
		// Set after boot, so only the purchases that follow see a touch device.
		Persistence.TOUCHDEVICE = true;

		// The duplicate window is open, so the more-players hint waits and is not marked shown.
		BuyCard(host);
		Assert.True(PanelObject(Panel.genericTip).activeInHierarchy);
		Assert.False(OverlayOptionsManager.hint4PlayersUnlocked);

		TestGame.Type(host, "click GenericOkButton", "click RevealPlay", "frames 200");
		BuyCard(host);
		// With no window open, the hint shows on this buy and is marked shown.
		Assert.True(PanelObject(Panel.morePlayers).activeInHierarchy);
		Assert.Contains("8", PanelObject(Panel.morePlayers).GetComponent<GUIMultiplayerUnlocked>().msg.text);
		Assert.True(OverlayOptionsManager.hint4PlayersUnlocked);

		TestGame.Type(host, "click OverlayCloseButton");
		Assert.False(PanelObject(Panel.morePlayers).activeInHierarchy);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(2, true)]
	public void ThePowerUpTipShowsOnceWhenThereAreCherries(int cherries, bool shown)
	{
		string prefs = TestGame.NewPrefsFile();
		File.WriteAllText(prefs, "i\tJumping\t1\ns\tbank.powerUps\t" + cherries + "\n");
		HostCommands host = TestGame.Boot(prefs);
		TestGame.Frames(300);
		Assert.Equal(shown, PanelObject(Panel.cherryTutorial).activeInHierarchy);
		Assert.Equal(shown, OverlayOptionsManager.powerupCherryExplain);

		TestGame.Type(host, "click OverlayCloseButton");
		Assert.False(GuiOverlayWindowManager.Instance.panelActive);
		// The engine saves the prefs when the game quits; the next start reads them.
		PlayerPrefs.Save();
		TestGame.Boot(prefs);
		TestGame.Frames(300);
		// After the restart no overlay opens, whether or not the tip was shown before.
		Assert.False(GuiOverlayWindowManager.Instance.panelActive);
	}

	[Fact]
	public void AMessageShowsForItsTimeAndGoes()
	{
		HostCommands host = TestGame.BootWith("i\tJumping\t1\ni\tJUMPPADS\t1\n", 100);
		TMP_Text messenger = GameObject.Find("Messenger").GetComponent<TMP_Text>();

		TestGame.Type(host, "type g0d", "frames 30");
		Assert.Equal("CHEATS ARE ON", messenger.text);
		TestGame.Frames(40);
		// Seventy frames after the cheat code is typed, the message is already cleared.
		Assert.Equal("", messenger.text);
	}
}
