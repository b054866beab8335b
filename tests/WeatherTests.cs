using System.Linq;
using UnityEngine;
using Xunit;
using W = EnvironmentManager.Type;

/// <summary>
/// The players' classes vote the start weather; the light, the sky and the geometry follow;
/// the glitch-field weather keeps its own record.
/// </summary>
public class WeatherTests
{
	/// <summary>A new start past the tutorials owning the given cards (group, availability).</summary>
	static HostCommands Boot(string cards)
	{
		string lines = TestGame.NoTutorials + "i\tonboarding.skillTutorial\t1\n";
		foreach (string card in (cards ?? "").Split(' ', System.StringSplitOptions.RemoveEmptyEntries))
			lines += "s\tcurrentAvailability" + card.Replace("=", "\t") + "\n";
		return ScreensTests.BootToStartScreen(lines);
	}

	static EnvironmentManager Env => EnvironmentManager.Instance;

	/// <summary>The tweens end on their targets up to float rounding.</summary>
	static void Near(Color expected, Color actual) =>
		Assert.True(((Vector4)expected - (Vector4)actual).magnitude < 0.001f, $"{actual} is not {expected}");

	[Theory]
	[InlineData(null, W.sunny)]
	[InlineData("TOWNFOLKS=0,0,0,0 CATS=1,1,0,0", W.sunny)]
	[InlineData("TOWNFOLKS=0,0,0,0 CURIOUS=1,1,0,0", W.snowy)]
	[InlineData("TOWNFOLKS=0,0,0,0 UNDEAD=1,1,0,0", W.eerie)]
	[InlineData("TOWNFOLKS=0,0,0,0 MADMAX=1,1,0,0", W.sandy)]
	[InlineData("TOWNFOLKS=0,0,0,0 GAMEDEV=1,1,0,0", W.arcady)]
	[InlineData("TOWNFOLKS=0,0,0,0 GLITCHFIELD=1,1,0,0", W.glitchField)]
	public void ThePlayersClassesVoteTheStartWeatherAndLightSkyAndGeometryFollow(string cards, W weather)
	{
		Boot(cards);

		Assert.Equal(weather, Env.currentEnvironment);
		int w = (int)weather;
		Near(Env.enviroLighting[w].color, Env.gameLight.color);
		Assert.True((Env.enviroLighting[w].transform.eulerAngles - Env.gameLight.transform.eulerAngles).magnitude < 0.01f);
		Near(Env.enviroSkybox[w].GetColor("_Color1"), Env.skyBox.GetColor("_Color1"));
		Near(Env.enviroSkybox[w].GetColor("_Color2"), RenderSettings.fogColor);
		Assert.Equal(new[] { w }, Enumerable.Range(0, Env.enviroGeometry.Length).Where(i => Env.enviroGeometry[i].activeSelf));
	}

	[Theory]
	[InlineData(W.eerie, W.eerie)]
	[InlineData(W.sunny, W.sunny)]
	public void OfSplitVotesTheLastStartWeatherIsKept(W lastStart, W weather)
	{
		// Two town folks vote sunny, two undead eerie; Home brings the start screen again after the last start.
		HostCommands host = Boot("UNDEAD=1,1,0,0");
		Persistence.lastStartWeather = lastStart;
		NavigationFunctions.Instance.ReloadGame();
		TestGame.Frames(300);

		Assert.Equal(4, Control.PLAYERS);
		Assert.Equal(weather, Env.currentEnvironment);
	}

	[Fact]
	public void ACharacterChangedOnTheStartScreenChangesTheWeatherToItsClass()
	{
		// Three characters for two slots: a press brings the free one, a town folk (sunny) or a dog (snowy).
		HostCommands host = Boot("CURIOUS=1,0,0,0");
		PlayerIdentifier first = CreatePlayers.Instance.playersList[0];

		TestGame.Type(host, "axis p1_action 1", "frames 2", "axis p1_action 0", "frames 120");

		bool dog = first.avt[0] == (int)MaterialProvider.AVATARGROUPS.CURIOUS;
		Assert.Equal(dog ? W.snowy : W.sunny, Env.currentEnvironment);
		Assert.True(Env.enviroGeometry[(int)Env.currentEnvironment].activeSelf);
	}

	[Theory]
	[InlineData("TOWNFOLKS=0,0,0,0 GLITCHFIELD=1,1,0,0", 3)]
	[InlineData(null, 0)]
	public void ARecordInTheGlitchFieldIsAlsoKeptAsItsOwn(string cards, int glitchRecord)
	{
		HostCommands host = Boot(cards);
		TestGame.Type(host, "key Space", "frames 1", "keyup Space");
		// Nobody jumps: all die at the first wave and the continue offer times out; the run counts as three waves.
		for (int i = 0; i < 300 && !Control.Instance.isWaitingContinue; i++)
			TestGame.Frames(10);
		Control.Instance.wavesBeaten = 3;
		for (int i = 0; i < 300 && Control.Instance.mode != Control.State.gameover; i++)
			TestGame.Frames(10);
		TestGame.Frames(60);

		Assert.Equal(Control.State.gameover, Control.Instance.mode);
		Assert.Equal(3, PlayerPrefs.GetInt(StatisticsManager.highestWaveScoreKey));
		Assert.Equal(glitchRecord, PlayerPrefs.GetInt(StatisticsManager.highestWaveScoreGlitchfieldKey));
	}
}
