/*
 * Controls a purchase button under rootGo: RefreshButton shows it with a price only while
 * GuiCardCollection reports internet, and SetInteraction toggles whether it can be clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CardSetBuyButton : MonoBehaviour
{
	public GameObject rootGo;
	Button button;
	public TMP_Text pricing;

	// Use this for initialization
	void Start () 
	{
		button = rootGo.GetComponent<Button>();
	}
	
	public void SetInteraction(bool mode)
	{
		// Fetched lazily because either method may run before Start.
		if(button == null) button = rootGo.GetComponent<Button>();
		button.interactable = mode;
	}
	
	public void RefreshButton(string price)
	{
		if(button == null) button = rootGo.GetComponent<Button>();
		
		if(!GuiCardCollection.Instance.internetAvailable)
		{
			rootGo.SetActive(false);
		}
		else
		{
			rootGo.SetActive(true);
			pricing.text = price;		
		}

	}
}
