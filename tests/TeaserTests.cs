/*
 * Plays runs with no input to game over and the teasers that follow. It checks which teasers show,
 * where pressing each one leads, what the share teaser prints, and that the wait teaser opens the
 * notifications panel. RunToTeasers calls its during callback while the continue offer waits,
 * which is where tests set wavesBeaten before the run ends.
 */
using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using G = ScenesManager.GScenes;

/// <summary>Job: the end-of-run teasers, shown once the XP sequence is done (a run with no XP skips it).</summary>
public class TeaserTests
{
	/// <summary>A run with no input to game over and its teasers.</summary>
	static HostCommands RunToTeasers(string prefsLines = "", Action during = null)
	{
		HostCommands host = Progression.Boot(prefsLines);
		Progression.Start(host);
		// Waits for the continue offer, so the callback runs before game over.
		while (!Control.Instance.isWaitingContinue)
			TestGame.Frames(10);
		during?.Invoke();
		Progression.UntilGameOver();
		Progression.UntilTeasers(1500);
		return host;
	}

	/// <summary>
	/// Teaser texts in container order, so comparisons check the order too.
	/// </summary>
	static string[] Texts() => TeaserContainer.Instance.container.GetComponentsInChildren<Teaser>().Select(t => t.GetComponentInChildren<TMP_Text>().text).ToArray();

	/// <summary>The pointer clicks the teaser with that text, as the event system does.</summary>
	static void Press(string text)
	{
		Teaser teaser = TeaserContainer.Instance.container.GetComponentsInChildren<Teaser>().Single(t => t.GetComponentInChildren<TMP_Text>().text == text);
		Assert.True(UnityEngine.EventSystems.EventSystemHost.Click(teaser.gameObject, teaser.transform.position));
		TestGame.Frames(60);
	}

	/// <summary>
	/// An amount of zero or more is passed as the amount parameter; the default of -1 asks for the
	/// plain text.
	/// </summary>
	static string Key(string key, int amount = -1) => amount < 0 ? TranslationManager.GetUITranslation(key)
		: TranslationManager.GetUITranslation(key, new System.Collections.Generic.Dictionary<string, string> { { "amount", amount.ToString() } });

	[Fact]
	public void AfterTheXPSequenceTheTeasersShowAndThePresentOneOpensItInPachinko()
	{
		// Starting with 10 XP points and one beaten wave gives the run XP, so the sequence runs
		// before the teasers appear.
		RunToTeasers("i\txp.points\t10\n", () => Control.Instance.wavesBeaten = 1);
		Assert.Equal(new[] { Key("teasers_share_highscore"), Key("teasers_get_present"), Key("teasers_watch_video") }, Texts());

		Press(Key("teasers_get_present"));
		Assert.Equal(G.pachinko, ScenesManager.Instance.currentScene);
		// The first presents run pachinko as a first run.
		Assert.Equal(PachinkoController.Pachinko.firstRun, PachinkoController.FORCEMODE);
		Assert.Equal(1, PlayerPrefs.GetInt("presents.received"));
	}

	[Theory]
	[InlineData("s\tbank.coins\t150\n", "teasers_get_new_character", G.singleReveal)]
	[InlineData("", "teasers_coinBuy_remainingCoins", G.cardCollection)]
	[InlineData("", "teasers_watch_video", G.pachinko)]
	public void ACardOrVideoTeaserLeadsToItsScreen(string prefs, string key, G scene)
	{
		RunToTeasers(prefs);
		// Only the coin-buy teaser's text takes an amount, here 100.
		string text = key == "teasers_coinBuy_remainingCoins" ? Key(key, 100) : Key(key);
		Press(text);
		Assert.Equal(scene, ScenesManager.Instance.currentScene);
		if (scene == G.pachinko)
			Assert.Equal(PachinkoController.Pachinko.videoAd, PachinkoController.FORCEMODE);
	}

	[Fact]
	public void TheShareTeaserSharesTheRecord()
	{
		// Two beaten waves make the record 2.
		RunToTeasers("", () => Control.Instance.wavesBeaten = 2);
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Press(Key("teasers_share_highscore"));
		}
		finally
		{
			Console.SetOut(console);
		}
		// Passes when some output line is a share log line containing the 2 of the record.
		Assert.Contains(output.ToString().Split('\n'), l => l.StartsWith("[Log] Share: ") && l.Contains("2"));
	}

	[Fact]
	public void WhilePresentWaitsItsTeaserOffersNotifications()
	{
		// One present was received just now, so the next one is still waiting.
		RunToTeasers($"i\tpresents.received\t1\ns\tpresents.lastPresentTime\t{DateTime.Now.Ticks}\n");
		string expected = PresentManager.RemainingWaitText("teasers_present_remainingTime");
		// Only the first 8 characters are compared with the expected wait text, and exactly one
		// teaser must match.
		string wait = Assert.Single(Texts(), t => t.Substring(0, 8) == expected.Substring(0, 8));

		Press(wait);
		Assert.True(GuiOverlayWindowManager.Instance.panels[(int)GuiOverlayWindowManager.Panel.notifications].activeInHierarchy);
	}
}
