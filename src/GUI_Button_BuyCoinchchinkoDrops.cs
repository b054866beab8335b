/*
 * Purchase button for the coinchinko pack. It shows the store price while online and idle;
 * otherwise it disables itself and shows the offline text. A click blocks the button until
 * IAPManager calls ItemPurchaseResult, and a successful purchase is handed to CoinBank.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GUI_Button_BuyCoinchchinkoDrops : MonoBehaviour
{
	private Button button;
	public TextMeshProUGUI tm;
	/// <summary>
	/// Set from the click until the purchase callback arrives. While it is set, the button stays
	/// disabled and shows the offline label.
	/// </summary>
	private bool blocked = false;
	public bool changeScene = true;

	string iapID = "coinchinko_pack";

	public void ClickButton()
	{
		GetComponent<Button>().interactable = false;
		blocked = true;

		IAPManager.RequestItemPurchase( iapID, ItemPurchaseResult );
	}

	public void ItemPurchaseResult(bool result)
	{
		blocked = false;
		if (result == true)
			CoinBank.Instance.CoinchinkoDropPurchaseComplete(changeScene);
	}

	private void OnEnable()
	{
		if (button == null)
			button = GetComponent<Button>();

		tm.text = IAPManager.Instance.GetPriceAndCurrencyItem(iapID);

		if (IAPManager.isOnline == true && blocked == false)
		{
			button.interactable = true;
		}
		else
		{
			button.interactable = false;
			tm.text = TranslationManager.GetUITranslation("generic_offline");
		}
	}

	private void Update()
	{
		if (IAPManager.isOnline == true && blocked == false)
		{
			// The label is rewritten only when the state flips, so the price is fetched once each
			// time the button comes back online.
			if (button.interactable == false)
			{
				button.interactable = true;
				tm.text = IAPManager.Instance.GetPriceAndCurrencyItem(iapID);
			}
		}
		else
		{
			if (button.interactable == true)
			{
				button.interactable = false;
				tm.text = TranslationManager.GetUITranslation("generic_offline");
			}
		}
	}
}
