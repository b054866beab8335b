using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed presents: one is ready presentWaitHours after the last was opened (the very first at
/// once), and opening it sends the player to pachinko in gift mode. The count and the time of the
/// last one are saved; times are the device's clock.
/// </summary>
public class PresentManager
{
	public const string presentsReceivedKey = "presents.received";
	public const string lastPresentTimeKey = "presents.lastPresentTime";
	public const double presentWaitHours = 4;
	/// <summary>
	/// How often the notification opt-in may follow a present's pachinko round.
	/// </summary>
	public const int maxNotificationTeasers = 3;

	public static int presentsReceived
	{
		get
		{
			return PlayerPrefsX.GetInt(presentsReceivedKey, 0);
		}
		private set
		{
			PlayerPrefsX.SetInt(presentsReceivedKey, value);
		}
	}

	public static DateTime NextPresentTime()
	{
		if (presentsReceived == 0)
		{
			return DateTime.MinValue;
		}
		return new DateTime(PlayerPrefsX.GetLong(lastPresentTimeKey, 0L)).AddHours(presentWaitHours);
	}

	public static bool PresentReady()
	{
		return DateTime.Now >= NextPresentTime();
	}

	/// <summary>
	/// Opens the ready present: counted, the wait starts again, the notifications move to the next
	/// one, and pachinko runs in gift mode (PachinkoController makes the first presents a first
	/// run).
	/// </summary>
	public static void ClaimPresent()
	{
		// A press during a screen change would not get to pachinko, so the present stays.
		if (!PresentReady() || TransitionManager.Instance.IsTransitioning())
		{
			return;
		}
		presentsReceived = presentsReceived + 1;
		PlayerPrefsX.SetLong(lastPresentTimeKey, DateTime.Now.Ticks);
		NotificationManager.SchedulePresentNotifications(true);
		PachinkoController.FORCEMODE = PachinkoController.Pachinko.gift;
		ScenesManager.Instance.ToPachinko();
	}

	/// <summary>
	/// After a present's pachinko round, while present notifications are off, a few times at most.
	/// </summary>
	public static bool ShowNotificationsTeaserWindow()
	{
		if (OptionsManager.presentNotificationsEnabled)
		{
			return false;
		}
		if (PachinkoController.FORCEMODE != PachinkoController.Pachinko.gift && PachinkoController.FORCEMODE != PachinkoController.Pachinko.firstRun)
		{
			return false;
		}
		return presentsReceived > 0 && OptionsManager.notificationOverlayShown < maxNotificationTeasers;
	}

	/// <summary>
	/// The wait for the next present as a phrase (modalWindow_present_remainingTime_hours or
	/// _minutes), for the {time} of the notification opt-in window.
	/// </summary>
	public static string RemainingWaitNextPresent()
	{
		return RemainingWaitText("modalWindow_present_remainingTime");
	}

	/// <summary>
	/// keyPrefix + "_hours" with whole hours (rounded up) while an hour or more is left, else
	/// keyPrefix + "_minutes" (at least 1); the number is the text's {time}.
	/// </summary>
	public static string RemainingWaitText(string keyPrefix)
	{
		TimeSpan left = NextPresentTime() - DateTime.Now;
		if (left.TotalHours >= 1)
		{
			return TranslationManager.GetUITranslation(keyPrefix + "_hours",
				new Dictionary<string, string> { { "time", ((int)Math.Ceiling(left.TotalHours)).ToString() } });
		}
		int minutes = Mathf.Max((int)Math.Ceiling(left.TotalMinutes), 1);
		return TranslationManager.GetUITranslation(keyPrefix + "_minutes",
			new Dictionary<string, string> { { "time", minutes.ToString() } });
	}
}
