/*
 * Forwards a button press to CoinBank's paid coin-drop purchase, passing whether the scene should
 * change.
 */
using UnityEngine;

public class GUI_BuyToCoinchinko : MonoBehaviour
{
	public bool changeScene = true;

	public void BuyCoinchinko()
	{
		CoinBank.Instance.PaidCoinchinkoDrop(changeScene);
	}
}
