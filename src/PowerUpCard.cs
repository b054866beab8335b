using TMPro;
using UnityEngine;

/// <summary>
/// A card showing the current power-up's title and description.
/// </summary>
public class PowerUpCard : MonoBehaviour
{
	public TMP_Text title;
	public TMP_Text description;

	public void SetCard()
	{
		string key = "powerup_" + TextKey(PowerupManager.CURRENTPOWERUP);
		title.text = TranslationManager.GetRandomUITranslation(key + "_title");
		description.text = TranslationManager.GetRandomUITranslation(key + "_description");
	}

	/// <summary>
	/// The localisation names some power-ups differently from the code.
	/// </summary>
	string TextKey(PowerupManager.PowerUpType type)
	{
		switch (type)
		{
		case PowerupManager.PowerUpType.wonkyWaves:
			return "rndSkip";
		case PowerupManager.PowerUpType.noSlowDownWaves:
			return "noSlow";
		case PowerupManager.PowerUpType.superCharged:
			return "noCooldown";
		default:
			return type.ToString();
		}
	}
}
