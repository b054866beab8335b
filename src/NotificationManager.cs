using System;
using UnityEngine;

/// <summary>
/// Device notifications for the timed presents (PresentManager), while the option
/// (OptionsManager.presentNotificationsEnabled) is on: one when the next present is ready and a
/// reminder reminderHours after that; times already past get none. Checked on every screen change; they are
/// only scheduled again when missing or when the present time moved.
/// </summary>
public static class NotificationManager
{
	public const double reminderHours = 24;

	private static int readyId = -1;
	private static int reminderId = -1;

	public static void SchedulePresentNotifications()
	{
		SchedulePresentNotifications(false);
	}

	/// <summary>
	/// force schedules anew even when the right notifications are already waiting (the option was
	/// just switched on, or a present was just opened).
	/// </summary>
	public static void SchedulePresentNotifications(bool force)
	{
		if (!OptionsManager.presentNotificationsEnabled)
		{
			return;
		}
		DateTime now = DateTime.Now;
		DateTime ready = PresentManager.NextPresentTime();
		DateTime reminder = ready.AddHours(reminderHours);
		// Times already past need no notification: the player is in the game.
		bool readyWanted = ready > now;
		bool reminderWanted = reminder > now;

		if (!force && (!readyWanted || IsScheduled(readyId, ready)) && (!reminderWanted || IsScheduled(reminderId, reminder)))
		{
			return;
		}

		CancelPresentNotifications();
		bool iOS = Application.platform == RuntimePlatform.IPhonePlayer;
		if (readyWanted)
		{
			readyId = iOS
				? LocalNotifications.Schedule(string.Empty, TranslationManager.GetUITranslation("present_readyNotification_message_iOS"), ready)
				: LocalNotifications.Schedule(TranslationManager.GetUITranslation("present_readyNotification_title"), TranslationManager.GetUITranslation("present_readyNotification_content"), ready);
		}
		if (reminderWanted)
		{
			reminderId = iOS
				? LocalNotifications.Schedule(string.Empty, TranslationManager.GetUITranslation("present_reminderNotification_message_iOS"), reminder)
				: LocalNotifications.Schedule(TranslationManager.GetUITranslation("present_reminderNotification_title"), TranslationManager.GetUITranslation("present_reminderNotification_content"), reminder);
		}
	}

	public static void CancelPresentNotifications()
	{
		if (readyId >= 0)
		{
			LocalNotifications.Cancel(readyId);
			readyId = -1;
		}
		if (reminderId >= 0)
		{
			LocalNotifications.Cancel(reminderId);
			reminderId = -1;
		}
	}

	/// <summary>
	/// The notification id is still waiting, to fire at that time (to the second).
	/// </summary>
	static bool IsScheduled(int id, DateTime time)
	{
		if (id < 0)
		{
			return false;
		}
		foreach (ScheduledNotification n in LocalNotifications.Scheduled)
		{
			if (n.Id == id)
			{
				return Math.Abs((n.FireTime - time).TotalSeconds) < 1;
			}
		}
		return false;
	}
}
