using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Job: video ads. The mission-skip and continue videos go through the ad stand-in's
/// callback; only Finished gives the reward, every result brings the sound back.
/// </summary>
public class AdTests
{
	/// <summary>A run with the mission list on (showXPSequence), mission 0 at 5 of 30 passengers, paused so the list shows.</summary>
	static HostCommands PausedRunWithMission()
	{
		HostCommands host = ScreensTests.BootToStartScreen(TestGame.NoTutorials + "i\toptions.showXPSequence\t1\ns\tmissions.slot0\t2,1,30,5,0,50\n");
		ServicesRun.Start(host);
		TestGame.Type(host, "frames 30", "click MenuButton", "frames 5");
		return host;
	}

	[Theory]
	[InlineData(ShowResult.Finished)]
	[InlineData(ShowResult.Skipped)]
	public void AFinishedVideoSkipsTheMissionAndBringsTheSoundBack(ShowResult result)
	{
		HostCommands host = PausedRunWithMission();
		MissionBase mission = MissionManager.Instance.missionList[0];
		Assert.Equal(5, mission.progress);

		Advertisement.NextResult = result;
		TestGame.Type(host, "click Mission0/Content/SkipButton", "frames 3");

		bool finished = result == ShowResult.Finished;
		Assert.Equal(finished ? 0 : 5, mission.progress);
		Assert.Equal(finished, PlayerPrefs.GetString("missions.slot0") != "2,1,30,5,0,50");
		Assert.Equal(finished, PlayerPrefs.HasKey("videoAds.lastWatchTime"));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Theory]
	[InlineData(ShowResult.Finished, 1)]
	[InlineData(ShowResult.Skipped, 0)]
	public void OnlyAFinishedContinueVideoRevivesAPlayer(ShowResult result, int players)
	{
		HostCommands host = ServicesRun.Start(ScreensTests.BootToStartScreen(TestGame.NoTutorials));
		for (int i = 0; i < 600 && !Control.Instance.isWaitingContinue; i++)
			TestGame.Frames(5);

		Advertisement.NextResult = result;
		TestGame.Type(host, "click VideoAdButton", "frames 5");

		Assert.Equal(players, Control.Instance.currentPlayers);
		Assert.Equal(players == 1, PlayerPrefs.HasKey("videoAds.lastWatchTime"));
		Assert.Equal(players, OptionsManager.videosWatched);
		Assert.Equal(1f, AudioListener.volume);
		if (players == 0)
		{
			// the offer not taken times out
			TestGame.Frames(300);
			Assert.Equal(Control.State.gameover, Control.Instance.mode);
		}
	}
}
