/*
 * Boots the game through the test harness and drives it with typed host commands. It then reads
 * back the events recorded in Analytics.SentEvents, checking the parameters of the latest event of
 * each name. One test covers a session plus a run to game over, one covers each continue choice,
 * and one covers a pachinko drop.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

/// <summary>Job: the game's analytics events reach the analytics stand-in with their parameters.</summary>
public class AnalyticsTests
{
	/// <summary>
	/// Takes the latest event with that name, so earlier events of the same name are ignored. If no
	/// such event was sent, LINQ's Last throws and the test fails.
	/// </summary>
	static Analytics.SentEvent Last(string name) => Analytics.SentEvents.Last(e => e.Name == name);

	[Fact]
	public void ASessionAndARunSendTheSessionStartAndGameOverWithTheirFigures()
	{
		HostCommands host = ScreensTests.BootToStartScreen(TestGame.NoTutorials);
		Analytics.SentEvent session = Last("session_start_regular");
		Assert.Equal("1.0", session.Parameters["version"]);
		Assert.Equal(1, session.Parameters["sessions_started"]);

		ServicesRun.Start(host);
		ServicesRun.UntilGameOver(2);

		Analytics.SentEvent gameOver = Last("game_over");
		Assert.Equal(2, gameOver.Parameters["waves_jumped"]);
		Assert.Equal(1, gameOver.Parameters["games_total"]);
		// The skip event carries the wave count as text with a prefix ("waves_jumped_2"), while
		// game_over carries the bare number 2.
		Assert.Equal("waves_jumped_2", Last("continue_event_skip").Parameters["waves_jumped"]);
	}

	[Theory]
	[InlineData("ContinueForCoins", "continue_event_coins")]
	[InlineData("VideoAdButton", "continue_event_video")]
	[InlineData("Cancel", "continue_event_buttonskip,continue_event_skip")]
	public void EachContinueChoiceSendsItsEvents(string button, string eventNames)
	{
		// The extra prefs line puts 40 into bank.coins before the run starts.
		HostCommands host = ServicesRun.Start(ScreensTests.BootToStartScreen(TestGame.NoTutorials + "s\tbank.coins\t40\n"));
		// Steps five frames at a time, at most 600 times, until the game waits for a continue
		// choice. The cap stops the loop when a run never gets there, and the click and asserts
		// that follow then fail.
		for (int i = 0; i < 600 && !Control.Instance.isWaitingContinue; i++)
			TestGame.Frames(5);
		TestGame.Type(host, "click " + button, "frames 5");

		// Only events whose names start with continue_event count, joined with commas in sending
		// order. For Cancel that gives two events, the button skip and then the plain skip.
		Assert.Equal(eventNames, string.Join(",", Analytics.SentEvents.Where(e => e.Name.StartsWith("continue_event")).Select(e => e.Name)));
		// The rewarded video event with video_type "continue" must appear for the video button and
		// must be absent for the other two choices.
		Assert.Equal(button == "VideoAdButton", Analytics.SentEvents.Any(e => e.Name == "rewarded_video_watched" && (string)e.Parameters["video_type"] == "continue"));
	}

	[Fact]
	public void APachinkoDropSendsItsCoinsAndMode()
	{
		ServicesRun.PachinkoCartWin(ScreensTests.BootToStartScreen());
		TestGame.Frames(5);

		Analytics.SentEvent drop = Last("pachinko_drop");
		// The coin count sent with the drop must equal GUIPachinko.pachinkoCoinsEarned. The paid
		// flag is sent as the text "False", not as a bool.
		Assert.Equal(GUIPachinko.pachinkoCoinsEarned, drop.Parameters["coins_received"]);
		Assert.Equal("False", drop.Parameters["paids_drop"]);
		Assert.Equal(PachinkoController.FORCEMODE.ToString(), drop.Parameters["pachinko_drop_type"]);
	}
}
