/*
 * Checks shown texts against the localisation data. It covers labels on the start and options
 * screens, the record with its number, and the continue plea drawn at random from a key's
 * variants. It also covers parameter filling, a missing key falling back to the key itself, and a
 * second TranslationManager leaving the first instance in place.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Job: the texts shown come from the localisation data.</summary>
public class TextsTests
{
	/// <summary>
	/// Finds an active object by path and reads its TMP text.
	/// </summary>
	static string Text(string path) => GameObject.Find(path).GetComponent<TMP_Text>().text;

	/// <summary>
	/// The variants of game_continue_plea, used by two tests.
	/// </summary>
	static readonly string[] Pleas = { "Don't leave me like this!", "Please, one more chance!", "Bring me back, I can do it!" };

	[Fact]
	public void TheScreensShowTheLocalisedTextsWithTheirNumbers()
	{
		// A highest wave score of 12 shows as RECORD 12 once the run starts.
		HostCommands host = ScreensTests.BootToStartScreen("i\tstats.highestWaveScore\t12\n");
		Assert.Equal("<color=white>HIGHSCORE RUN<color=#F9304FFF>", Text("Permanent/Mode"));

		TestGame.Type(host, "click OptionsButton", "frames 60");
		Assert.Equal("SOUND", Text("OptionsButtons/Sound/text"));
		Assert.Equal("NOTIFICATIONS", Text("OptionsButtons/Notifications/text"));
		Assert.Equal("Record your runs", Text("RecordingButton/Label"));

		TestGame.Type(host, "click OptionsBackButton", "frames 60", "click StartButton", "frames 30");
		Assert.Equal("RECORD 12", Text("Permanent/Record"));
		// Nobody jumps: the last player down pleads for a continue, in one of the key's variants.
		for (int i = 0; i < 400 && !GameObject.Find("BUBBLES/LastWords"); i++)
			TestGame.Frames(1);
		Assert.Contains(Text("BUBBLES/LastWords/Text"), Pleas);
	}

	[Fact]
	public void ARandomTextIsOneOfTheKeysVariants()
	{
		ScreensTests.BootToStartScreen();
		var seen = new HashSet<string>();
		// Forty draws are expected to show more than one variant.
		for (int i = 0; i < 40; i++)
			seen.Add(TranslationManager.GetRandomUITranslation("game_continue_plea"));
		Assert.Subset(new HashSet<string>(Pleas), seen);
		Assert.True(seen.Count > 1);
		// A key without variants gives its own text.
		Assert.Equal("RECORD", TranslationManager.GetRandomUITranslation("generic_record"));
	}

	[Fact]
	public void ParametersAreFilledIn()
	{
		ScreensTests.BootToStartScreen();
		var amount = new Dictionary<string, string> { { "amount", "5" } };
		Assert.Equal("First player to 5 waves wins.", TranslationManager.GetUITranslation("gameMode_desc_wavesCupSingle", amount));
		// Without parameters the placeholder stays in the text as written.
		Assert.Equal("First player to {amount} waves wins.", TranslationManager.GetUITranslation("gameMode_desc_wavesCupSingle"));
	}

	[Fact]
	public void AKeyTheDataLacksShowsTheKey()
	{
		ScreensTests.BootToStartScreen();
		Assert.Equal("pause_comment", TranslationManager.GetRandomUITranslation("pause_comment"));

		// The pause screen's tip asks for that key.
		GameObject tip = new GameObject("PauseTip");
		// The TMP text is added before GUI_pause_tip, and the tip's text is checked with no frame
		// run in between.
		tip.AddComponent<TextMeshProUGUI>();
		tip.AddComponent<GUI_pause_tip>();
		Assert.Equal("pause_comment", tip.GetComponent<TMP_Text>().text);
	}

	[Fact]
	public void ASecondManagerRemovedAtItsStartLeavesTheFirstInPlace()
	{
		ScreensTests.BootToStartScreen();
		TranslationManager first = TranslationManager.Instance;
		new GameObject("MoreTexts").AddComponent<TranslationManager>();
		// One frame lets the new manager start and remove itself.
		TestGame.Frames(1);
		Assert.Same(first, TranslationManager.Instance);
	}
}
