/*
 * Fills the buy-a-set dialog: one random avatar index chooses the coin-doubler wording when it
 * matches coinDoublerClass, drives four reveal cards showing variants 0 to 3 of that avatar, and
 * looks up the store price.
 */
using UnityEngine;
using TMPro;

public class GUIOverlayBuySet : MonoBehaviour 
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;
	public RevealCard[] revealCards;

	public TMP_Text pricing;
	
	void TranslatePanel()
	{
		int avtName = GRND.Range(17, 20);

		if(avtName == CharacterClassData.Instance.coinDoublerClass)
		{
			title.text = TranslationManager.GetRandomUITranslation("modalWindow_buy_thief_title");
			// The coins placeholder is filled from GameSettings.COINSBANK_THIEF_EXTRACOINS.
			msg.text = TranslationManager.GetRandomUITranslation("modalWindow_buy_thief_msg",
			  new System.Collections.Generic.Dictionary<string, string> { { "coins", GameSettings.COINSBANK_THIEF_EXTRACOINS.ToString() } } );
		}
		else
		{
			title.text = TranslationManager.GetRandomUITranslation("modalWindow_buy_set_title");
			msg.text = TranslationManager.GetRandomUITranslation("modalWindow_buy_set_msg");
		}

		// revealCards must hold at least four entries; each gets the pair of avatar index and
		// variant before being refreshed and spawned.
		revealCards[0].avt = new int[] { avtName, 0 };
		revealCards[0].RefreshCard();
		revealCards[0].SpawnCardAvatar();
		
		revealCards[1].avt = new int[] { avtName, 1 };
		revealCards[1].RefreshCard();
		revealCards[1].SpawnCardAvatar();
		
		revealCards[2].avt = new int[] { avtName, 2 };
		revealCards[2].RefreshCard();
		revealCards[2].SpawnCardAvatar();
		
		revealCards[3].avt = new int[] { avtName, 3 };
		revealCards[3].RefreshCard();
		revealCards[3].SpawnCardAvatar();

		pricing.text = IAPManager.Instance.GetPriceAndCurrency(avtName);
	}
}
