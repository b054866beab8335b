/*
 * Drives the game through scripted host commands to check when present notifications are offered,
 * turned on and scheduled. Each test boots from tab-separated prefs lines, with LastPresent
 * backdating the last opened present. It then reads LocalNotifications.Scheduled, where turning
 * notifications on queues the next present's time and a reminder after it.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job: present notifications.</summary>
public class NotificationTests
{
	static HostCommands Boot(string prefsLines)
	{
		return TestGame.BootWith("i\tJumping\t1\n" + prefsLines, 200);
	}

	/// <summary>
	/// Marks one present received and stores the last present time as DateTime ticks taken hoursAgo
	/// before now.
	/// </summary>
	static string LastPresent(double hoursAgo) =>
		"i\tpresents.received\t1\ns\tpresents.lastPresentTime\t" + DateTime.Now.AddHours(-hoursAgo).Ticks + "\n";

	[Fact]
	public void AfterThePresentsDropTheOptInWindowTurnsNotificationsOnForTheNextPresent()
	{
		HostCommands host = Boot(LastPresent(5));
		TestGame.Type(host, "click StartButton");
		// Waits at most 3000 frames, ten at a time, for the run to end.
		for (int i = 0; i < 300 && Control.Instance.mode != Control.State.gameover; i++)
			TestGame.Frames(10);
		Assert.Equal(Control.State.gameover, Control.Instance.mode);
		TestGame.Frames(60);
		Assert.Equal("Your present is ready!", GameObject.Find("Teaser(Clone)").GetComponentInChildren<TMPro.TMP_Text>().text);

		TestGame.Type(host, "click Teaser(Clone)", "frames 120", "click SkipIntroArea", "click PachinkoDropButton");
		GameObject panel = GuiOverlayWindowManager.Instance.panels[(int)GuiOverlayWindowManager.Panel.notifications];
		// The opt-in panel comes up after the drop; up to 1000 frames are allowed for it.
		for (int i = 0; i < 100 && !panel.activeInHierarchy; i++)
			TestGame.Frames(10);
		Assert.Equal("Your next present is ready in 4 hours. Shall we tell you when it arrives?", panel.GetComponent<GUIOverlayWindowPresentNotification>().msg.text);
		Assert.Equal(1, OptionsManager.notificationOverlayShown);
		Assert.Empty(LocalNotifications.Scheduled);

		TestGame.Type(host, "click EnableNotificationsButton");
		Assert.False(panel.activeInHierarchy);
		Assert.True(OptionsManager.presentNotificationsEnabled);
		// Two entries: the present itself, first, and then its reminder.
		Assert.Equal(2, LocalNotifications.Scheduled.Count);
		Assert.Equal(PresentManager.NextPresentTime(), LocalNotifications.Scheduled[0].FireTime);
		Assert.Equal("notification_activated", UnityEngine.Analytics.Analytics.SentEvents.Last(e => e.Name == "notification_event").Parameters["action"]);
	}

	[Theory]
	[InlineData(-1, 0)]
	[InlineData(30, 0)]
	[InlineData(5, 1)]
	public void TurnedOnFromTheDebugPanelOnlyTimesStillAheadAreScheduled(double hoursAgo, int scheduled)
	{
		// -1: no present opened yet, so one is ready now.
		HostCommands host = Boot("i\tJUMPPADS\t1\n" + (hoursAgo < 0 ? "" : LastPresent(hoursAgo)));
		// Opens the debug panel with the D key and turns the option on from there instead of
		// through the opt-in window.
		TestGame.Type(host, "key D", "frames 1", "keyup D", "option Notifications true");

		Assert.True(OptionsManager.presentNotificationsEnabled);
		// With the present opened 5 hours ago one time is still ahead; with none opened or with 30
		// hours gone, none is.
		Assert.Equal(scheduled, LocalNotifications.Scheduled.Count);
		Assert.All(LocalNotifications.Scheduled, n => Assert.True(n.FireTime > DateTime.Now));
	}

	[Fact]
	public void AScreenChangeSchedulesWhatIsMissingOnlyOnce()
	{
		HostCommands host = Boot("i\toptions.presentNotifications\t1\n" + LastPresent(1));
		TestGame.Type(host, "click StartToCollection", "frames 60");
		int[] ids = LocalNotifications.Scheduled.Select(n => n.Id).ToArray();
		Assert.Equal(2, ids.Length);
		// Worked example: the present was opened 1 hour ago, so the next one is due
		// presentWaitHours - 1 hours from now and its reminder reminderHours after that. A minute
		// of slack covers the time between writing the prefs and this check.
		Assert.Equal(DateTime.Now.AddHours(PresentManager.presentWaitHours - 1 + NotificationManager.reminderHours), LocalNotifications.Scheduled[1].FireTime, TimeSpan.FromMinutes(1));

		TestGame.Type(host, "click CollectionBack", "frames 60");
		// The same ids after the second screen change show that nothing was scheduled twice.
		Assert.Equal(ids, LocalNotifications.Scheduled.Select(n => n.Id));
	}
}
