/*
 * Runs a powerup-reveal overlay. Setup shows the use button and rewinds the card-turn tween. Use
 * picks a random powerup, fills the card and plays the turn. TurnDone then reveals the OK button,
 * which activates the powerup, while discard drops it.
 */
using DG.Tweening;
using UnityEngine;

public class GUIOverlayPowerupSelect : MonoBehaviour
{
	public GameObject okButton;

	public GameObject useButton;

	public DOTweenAnimation turnRoot;

	public PowerUpCard card;

	/// <summary>
	/// Resets the overlay for a fresh reveal: the turn tween goes back to its start and only the
	/// use button is visible.
	/// </summary>
	private void TranslatePanel()
	{
		GuiOverlayWindowManager.Instance.HidePanelOnly();
		okButton.SetActive(false);
		useButton.SetActive(true);
		turnRoot.DORewind();
	}

	public void PressOkButton()
	{
		PowerupActivateAnimation.Instance.InitPowerupCard();
		GuiOverlayWindowManager.Instance.HidePanels();
		// The analytics call reads PowerupManager.CURRENTPOWERUP after the activation animation
		// has been initialised.
		AnalyticsManager.Instance.PowerupUse(PowerupManager.CURRENTPOWERUP);
	}

	public void TurnDone()
	{
		okButton.SetActive(true);
	}

	public void PressDiscardButton()
	{
		GuiOverlayWindowManager.Instance.HidePanels();
		// Analytics is logged before DiscardPowerup runs.
		AnalyticsManager.Instance.PowerupDiscard(PowerupManager.CURRENTPOWERUP);
		PowerupManager.Instance.DiscardPowerup();
	}

	public void PressUseButton()
	{
		PowerupManager.Instance.SelectRandomPowerUp();
		card.SetCard();
		useButton.SetActive(false);
		turnRoot.DOPlay();
		// The overlay's close button is hidden once the reveal starts.
		GuiOverlayWindowManager.Instance.closeButton.SetActive(false);
	}
}
