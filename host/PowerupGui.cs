using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cherry power-ups: the cherry button on the start screen (ButtonManagerActivateCherry) and the
/// contents of the overlay's power-up selection panel (use, the card turning over, OK and discard).
/// </summary>
public static class PowerupGui
{
	public static void Build(GameObject gameGui, GameObject overlayWindow)
	{
		GameObject cherry = Make.Ui("Cherry", gameGui.transform.Find("STARTSCREEN_GROUP"));
		ButtonManagerActivateCherry manager = cherry.Add<ButtonManagerActivateCherry>();
		manager.myButton = Make.Ui("CherryButton", cherry.transform, typeof(Image));
		manager.myButton.Add<Button>().onClick.AddListener(manager.OnClick);

		GuiOverlayWindowManager overlay = overlayWindow.GetComponent<GuiOverlayWindowManager>();
		GameObject panel = overlay.panels[(int)GuiOverlayWindowManager.Panel.powerUpSelect];
		GUIOverlayPowerupSelect select = panel.GetComponent<GUIOverlayPowerupSelect>();
		select.useButton = Make.Ui("PowerupUseButton", panel.transform, typeof(Image));
		select.useButton.Add<Button>().onClick.AddListener(select.PressUseButton);

		// The card turns over once a power-up is drawn; OK and discard show when it has turned.
		GameObject turn = Make.Ui("PowerupTurn", panel.transform);
		DOTweenAnimation ani = turn.Add<DOTweenAnimation>();
		ani.animationType = DOTweenAnimationType.LocalRotate;
		ani.endValueV3 = new Vector3(0f, 180f, 0f);
		ani.duration = 0.5f;
		ani.isIndependentUpdate = true;
		ani.autoPlay = ani.autoKill = false;
		ani.hasOnComplete = true;
		ani.onComplete.AddListener(select.TurnDone);
		select.turnRoot = ani;
		select.card = turn.Add<PowerUpCard>();
		select.card.title = Make.Text("Title", turn.transform);
		select.card.description = Make.Text("Description", turn.transform);

		select.okButton = Make.Ui("PowerupChoice", panel.transform);
		select.okButton.SetActive(false);
		Make.Ui("PowerupOkButton", select.okButton.transform, typeof(Image)).Add<Button>().onClick.AddListener(select.PressOkButton);
		Make.Ui("PowerupDiscardButton", select.okButton.transform, typeof(Image)).Add<Button>().onClick.AddListener(select.PressDiscardButton);
	}
}
