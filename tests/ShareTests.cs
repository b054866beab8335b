/*
 * Checks the picture-sharing panels: the pachinko coin share panel after a cart win or a plain
 * drop, and the score share panel after a new record that follows a present. Each test checks that
 * the panel shows the grabbed texture. It then presses a share control while Printed captures the
 * console, and looks for the message, the picture size and the score_photo_shared analytics event.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;
using Panel = GuiOverlayWindowManager.Panel;

/// <summary>
/// Job: sharing pictures. The score and pachinko share panels show the grabbed picture;
/// the share buttons hand it with its title and message to the share stand-in, which prints it.
/// </summary>
public class ShareTests
{
	/// <summary>
	/// The panels array is indexed by the Panel enum's value.
	/// </summary>
	static GameObject PanelObject(Panel panel) => GuiOverlayWindowManager.Instance.panels[(int)panel];

	/// <summary>What the stand-ins print while the action runs.</summary>
	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	[Theory]
	[InlineData(true, "ShareCoinsButton")]
	[InlineData(false, "ShareCoinsBarButton")]
	public void ThePachinkoSharePanelShowsTheSquareShotAndSharesItWithTheCoinsWon(bool cart, string shareButton)
	{
		HostCommands host = ScreensTests.BootToStartScreen();
		if (cart)
			ServicesRun.PachinkoCartWin(host);
		else
		{
			TestGame.Type(host, "click PachinkoButton", "frames 60", "click SkipIntroArea", "click PachinkoDropButton");
			// The coin is set down just above the ground, off to one side, with no speed. This
			// makes the drop end without a cart win, which the multiplier check expects.
			DropPachinkoCoin.Instance.coinRB.transform.position = GameObject.Find("groundCollider").transform.position + new Vector3(5f, 1f, 0f);
			DropPachinkoCoin.Instance.coinRB.velocity = Vector3.zero;
			// Waits up to 900 frames for pachinko to reach its result state.
			for (int i = 0; i < 900 && GUIPachinko.Instance.pachinkoState != GUIPachinko.State.result; i++)
				TestGame.Frames(1);
		}
		Assert.Equal(cart, GUIPachinko.Instance.multiplier > 1);
		TestGame.Type(host, "frames 300", "click " + shareButton, "frames 30");

		GameObject panel = PanelObject(Panel.pachinkoCoinShare);
		Assert.True(panel.activeInHierarchy);
		Texture2D shot = ScreenShotManager.Instance.GetGrabTexture();
		Assert.Same(shot, panel.GetComponent<GUIOverlayWindowPachinkoCoinsShare>().photo.sprite.texture);
		// The pachinko picture is square.
		Assert.Equal(shot.width, shot.height);

		string printed = Printed(() => TestGame.Type(host, "click ShareCoinsOkButton"));
		Assert.Contains(GUIPachinko.pachinkoCoinsEarned + " coins", printed);
		// The printed share line gives the picture size as width x height; for example, a 512 by
		// 512 shot prints "| picture 512x512".
		Assert.Contains("| picture " + shot.width + "x" + shot.height, printed);
		Assert.Contains(Analytics.SentEvents, e => e.Name == "score_photo_shared");
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void ANewRecordAfterAPresentShowsTheScoreSharePanelAndTheTeaserSharesTheShot(int presents, bool panelShows)
	{
		// Without the continue offer the last death ends the run at once, and the photo is taken after it.
		HostCommands host = ScreensTests.BootToStartScreen(TestGame.NoTutorials + "i\tdebug.useContinue\t0\ni\tpresents.received\t" + presents + "\n");
		ServicesRun.Start(host);
		TestGame.Frames(10);
		// Setting wavesBeaten during the run makes its record 2, which later shows in the shared
		// message as " 2 ".
		Control.Instance.wavesBeaten = 2;
		// Steps 10 frames at a time, up to 6000 frames, until game over.
		for (int i = 0; i < 600 && Control.Instance.mode != Control.State.gameover; i++)
			TestGame.Frames(10);
		TestGame.Frames(300);

		GameObject panel = PanelObject(Panel.scoreShare);
		// With no presents received the panel stays hidden, though the shot is still taken.
		Assert.Equal(panelShows, panel.activeInHierarchy);
		Texture2D shot = InGameShotCam.Instance.GetShotTexture();
		Assert.NotNull(shot);
		if (panelShows)
		{
			Assert.Same(shot, panel.GetComponent<GUIOverlayWindowScoreShare>().photo.sprite.texture);
			Assert.True(OverlayOptionsManager.scoreShareExplain);
			// The panel is closed before the teasers are used.
			TestGame.Type(host, "click OverlayCloseButton", "frames 300");
		}

		string label = TranslationManager.GetUITranslation("teasers_share_highscore");
		// Single picks the one teaser labelled with the share-highscore translation and fails if
		// none or several match.
		Button teaser = UnityEngine.Object.FindObjectsOfType<Teaser>().Single(t => t.GetComponentInChildren<TMPro.TMP_Text>().text == label).GetComponent<Button>();
		// The click handler is invoked directly, not through the event system.
		string printed = Printed(teaser.onClick.Invoke);
		Assert.Contains(" 2 ", printed);
		Assert.Contains("| picture " + shot.width + "x" + shot.height, printed);
		Assert.Contains(Analytics.SentEvents, e => e.Name == "score_photo_shared");
	}
}
