/*
 * Each time the object is enabled, fills the label with a randomly chosen translated line. Its
 * coins placeholder becomes the thief extra-coin amount followed by inline sprite 0.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GUI_BankersCoinBonus : MonoBehaviour
{
	private TextMeshProUGUI tm;

	void OnEnable()
	{
		if (tm == null)
			tm = GetComponent<TextMeshProUGUI>();

		tm.text = TranslationManager.GetRandomUITranslation( "collection_GUI_teaser_bankers_lineC", new Dictionary<string, string>() {
			{"coins", GameSettings.COINSBANK_THIEF_EXTRACOINS.ToString() + "<sprite=0>" }
		});
	}
}
