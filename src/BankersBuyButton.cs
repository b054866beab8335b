using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Bankers Buy/purchase button.
/// </summary>
public class BankersBuyButton : MonoBehaviour {

	Button button;
	
	[SerializeField]
	public TMP_Text pricing;

	void Start() {
		button = GetComponent<Button>();
	}

	/// <summary>
	/// Sets the button interaction.
	/// </summary>
	/// <param name="mode">If set to <c>true</c> mode.</param>
	public void SetInteraction(bool mode) {
		// The button is fetched lazily because these methods may be called before Start.
		if (button == null)
			button = GetComponent<Button>();
		button.interactable = mode;
	}

	/// <summary>
	/// Refreshes the button.
	/// </summary>
	/// <param name="price">Price.</param>
	public void RefreshButton(string price) {

		if (button == null)
			button = GetComponent<Button>();

		// When offline the price is replaced by translated text and the button is disabled.
		if (GuiCardCollection.Instance.internetAvailable) {
			button.interactable = true;
			pricing.text = price;
		} else {
			button.interactable = false;
			pricing.text = TranslationManager.GetUITranslation("generic_offline");
		}
	
	}
}
