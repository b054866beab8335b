/*
 * Asks the player to turn on present notifications: the message shows the remaining wait for the
 * next present, and confirming enables the option, logs it to analytics and closes the overlays.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class GUIOverlayWindowPresentNotification : MonoBehaviour 
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;
	
	void TranslatePanel()
	{
		title.text = TranslationManager.GetRandomUITranslation("modalWindow_present_notification_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_present_notification_msg",
			new Dictionary<string, string>{ { "time", PresentManager.RemainingWaitNextPresent() } } );
	}

	public void EnablePresentNotification()
	{
		OptionsManager.presentNotificationsEnabled = true;
		AnalyticsManager.Instance.NotificationOverlayConfirmed();
		GuiOverlayWindowManager.Instance.HidePanels();
	}
}
