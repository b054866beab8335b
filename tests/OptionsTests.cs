/*
 * Opens the options screen through host commands and checks each toggle's effect on the running
 * game and on PlayerPrefs. Tap turns a toggle's world position into a screen tap through the
 * options camera. Pressed and GreyedOut read a toggle's look: a z scale below 1 means pressed, and
 * the avatar atlas material on its plate means greyed out. Settings are read back from
 * OptionsManager statics and saved prefs, and one test reboots from the same prefs file to see
 * them kept.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job: change the options on the options screen.</summary>
public class OptionsTests
{
	static HostCommands OpenOptions(string prefsLines = "")
	{
		HostCommands host = ScreensTests.BootToStartScreen(prefsLines);
		TestGame.Type(host, "click OptionsButton", "frames 60");
		Assert.Equal(ScenesManager.GScenes.options, ScenesManager.Instance.currentScene);
		return host;
	}

	/// <summary>Taps a toggle where the options camera shows it (the GenericButton raycasts from the tap).</summary>
	static void Tap(HostCommands host, string toggle)
	{
		Camera cam = GameObject.Find("OptionsCamera").GetComponent<Camera>();
		Vector3 s = cam.WorldToScreenPoint(GameObject.Find("OptionsButtons/" + toggle).transform.position);
		// Formatted with the invariant culture so the coordinates always carry a dot as the
		// decimal separator.
		TestGame.Type(host, string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", s.x, s.y));
	}

	static bool Pressed(string toggle) => GameObject.Find("OptionsButtons/" + toggle).GetComponent<GuiButtonOptions>().scaleButton.localScale.z < 1f;

	static bool GreyedOut(string toggle) => GameObject.Find("OptionsButtons/" + toggle + "/button/plate").GetComponent<Renderer>().sharedMaterial == MaterialProvider.Instance.avatarAtlas;

	[Fact]
	public void SoundOffMutesTheGameStopsTheMusicAndGreysOutTheMusicButton()
	{
		HostCommands host = OpenOptions();
		Assert.True(Pressed("Sound") && Pressed("Music"));
		Assert.Equal(SoundManager.MusicStates.Playing, SoundManager.Instance.musicState);

		Tap(host, "Sound");
		Assert.False(OptionsManager.soundEnabled);
		Assert.Equal(0, PlayerPrefs.GetInt(OptionsManager.soundEnabledPrefsKey));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal(SoundManager.MusicStates.Stopped, SoundManager.Instance.musicState);
		Assert.False(Pressed("Sound"));
		Assert.True(GreyedOut("Music"));

		// The greyed-out music button takes no tap.
		Tap(host, "Music");
		Assert.True(OptionsManager.musicEnabled);

		Tap(host, "Sound");
		// Turning sound back on restores full volume and restarts the music, and the music toggle
		// takes taps again.
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(SoundManager.MusicStates.Playing, SoundManager.Instance.musicState);
		Assert.False(GreyedOut("Music"));
		Tap(host, "Music");
		Assert.False(OptionsManager.musicEnabled);
		Assert.Equal(SoundManager.MusicStates.Stopped, SoundManager.Instance.musicState);
	}

	[Theory]
	[InlineData("Shadows", OptionsManager.shadowsEnabledPrefsKey, true)]
	[InlineData("Blood", OptionsManager.bloodEnabledPrefsKey, true)]
	[InlineData("Notifications", OptionsManager.presentNotificationsOnPrefsKey, false)]
	public void EachToggleFlipsAndSavesItsOption(string toggle, string key, bool initially)
	{
		HostCommands host = OpenOptions();
		Assert.Equal(initially, Pressed(toggle));
		Tap(host, toggle);
		// The -1 default makes an unsaved key fail the check instead of reading as off.
		Assert.Equal(initially ? 0 : 1, PlayerPrefs.GetInt(key, -1));
		Assert.Equal(!initially, Pressed(toggle));
		Tap(host, toggle);
		Assert.Equal(initially ? 1 : 0, PlayerPrefs.GetInt(key, -1));
	}

	[Fact]
	public void ShadowsOffTakesTheShadowsFromTheGameLight()
	{
		HostCommands host = OpenOptions();
		Tap(host, "Shadows");
		Assert.Equal(LightShadows.None, ShadowManager.Instance.shadowMode);
		Assert.Equal(LightShadows.None, EnvironmentManager.Instance.gameLight.shadows);
		Tap(host, "Shadows");
		Assert.Equal(ShadowManager.Instance.shadowsOnMode, EnvironmentManager.Instance.gameLight.shadows);
	}

	[Fact]
	public void AFirstLaunchBelowTheFrameRateTakesTheShadowsFromTheGameLight()
	{
		TestGame.BootWith("i\tJumping\t1\n", 1);
		// Raising the required frame rate to 100 makes the first-launch check find the run too
		// slow, so it switches shadows off.
		FirstLaunchPerformanceChecker.Instance.minFrameRate = 100f;
		TestGame.Frames(400);
		Assert.False(OptionsManager.shadowsEnabled);
		Assert.Equal(LightShadows.None, EnvironmentManager.Instance.gameLight.shadows);
	}

	[Fact]
	public void NotificationsOnScheduleTheNextPresentAndOffCancelIt()
	{
		DateTime opened = DateTime.Now;
		HostCommands host = OpenOptions("i\tpresents.received\t1\ns\tpresents.lastPresentTime\t" + opened.Ticks + "\n");
		int before = LocalNotifications.Scheduled.Count;

		Tap(host, "Notifications");
		// Ticks round-trip exactly through the prefs, so the present's fire time equals the opened
		// time plus presentWaitHours with no tolerance.
		ScheduledNotification ready = LocalNotifications.Scheduled.Single(n => n.FireTime == opened.AddHours(PresentManager.presentWaitHours));
		Assert.Equal(TranslationManager.GetUITranslation("present_readyNotification_title"), ready.Title);
		// Two are added, the present and its reminder.
		Assert.Equal(before + 2, LocalNotifications.Scheduled.Count);

		Tap(host, "Notifications");
		// Turning the option off removes both of the added notifications.
		Assert.Equal(before, LocalNotifications.Scheduled.Count);
	}

	[Fact]
	public void TheRecordingSubOptionsFoldOutAndDependOnRecording()
	{
		HostCommands host = OpenOptions();
		Assert.Null(GameObject.Find("OptionsButtons/Record"));
		TestGame.Type(host, "click RecordingButton");
		Assert.NotNull(GameObject.Find("OptionsButtons/FaceCam"));
		// Both sub-options stay greyed out until Record is on; the first FullRunCapture tap shows
		// that they take no tap.
		Assert.True(GreyedOut("FullRunCapture") && GreyedOut("FaceCam"));

		Tap(host, "FullRunCapture");
		Assert.False(OptionsManager.fullRunCaptureEnabled);
		Tap(host, "Record");
		Tap(host, "FullRunCapture");
		Assert.True(OptionsManager.everyplayEnabled && OptionsManager.fullRunCaptureEnabled);
		Assert.False(GreyedOut("FaceCam"));

		TestGame.Type(host, "click RecordingButton");
		Assert.Null(GameObject.Find("OptionsButtons/Record"));
	}

	[Fact]
	public void TheSavedOptionsHoldAfterARestart()
	{
		HostCommands host = OpenOptions();
		Tap(host, "Sound");
		Tap(host, "Tips");
		PlayerPrefs.Save();

		// Boots again from the file PlayerPrefs was saved to, named by the PLAYERPREFS_FILE
		// environment variable.
		host = TestGame.Boot(PlayerPrefsFile());
		TestGame.Frames(300);
		// The muted sound takes effect at start, before the options screen is opened.
		Assert.Equal(0f, AudioListener.volume);
		TestGame.Type(host, "click OptionsButton", "frames 60");
		Assert.False(Pressed("Sound") || Pressed("Tips"));
		Assert.True(GreyedOut("Music"));
	}

	static string PlayerPrefsFile() => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");

	[Fact]
	public void AMutedSoundManagerPlaysAClipOfAMaskSilent()
	{
		ScreensTests.BootToStartScreen();
		SoundManager.Instance.Mute = true;
		// PlayClip returns the index of the AudioSource it used, which is the index into the
		// component list below.
		int source = SoundManager.Instance.PlayClip(SoundManager.Instance.GetClip("jump003"), -1, false);
		Assert.Equal(0f, SoundManager.Instance.GetComponents<AudioSource>()[source].volume);
	}
}
