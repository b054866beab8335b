using UnityEngine;
using UnityEngine.UI;
using Panel = GuiOverlayWindowManager.Panel;

/// <summary>
/// The overlay window's buttons as the scene wires them: the close button hides the panels, the generic
/// panel's button does what it was told (GUIOverlayWindowGeneric.ButtonClick), the notification opt-in
/// panel's button turns present notifications on.
/// </summary>
public static class ServicesHost
{
	public static void OverlayButtons(GameObject window)
	{
		GuiOverlayWindowManager overlay = window.GetComponent<GuiOverlayWindowManager>();
		overlay.closeButton.name = "OverlayCloseButton";
		overlay.closeButton.GetComponent<Button>().onClick.AddListener(overlay.HidePanels);
		PanelButton(overlay, Panel.genericTip, "GenericOkButton").onClick.AddListener(overlay.panels[(int)Panel.genericTip].GetComponent<GUIOverlayWindowGeneric>().ButtonClick);
		PanelButton(overlay, Panel.notifications, "EnableNotificationsButton").onClick.AddListener(overlay.panels[(int)Panel.notifications].GetComponent<GUIOverlayWindowPresentNotification>().EnablePresentNotification);
	}

	static Button PanelButton(GuiOverlayWindowManager overlay, Panel panel, string name)
	{
		return Make.Ui(name, overlay.panels[(int)panel].transform, typeof(Image)).AddComponent<Button>();
	}
}
