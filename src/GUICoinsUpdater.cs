/*
 * Polls CoinBank.COINS each frame and, when it changes, rewrites the label and can replay a
 * DOTween animation.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class GUICoinsUpdater : MonoBehaviour
{
	private TextMeshProUGUI textType;
	public bool doCoinTurn;
	public DOTweenAnimation ani;
	private int lastCoins = -1;

	void Start ()
	{
		textType = GetComponent<TextMeshProUGUI>();

		// Forcing the flag off keeps RenderCoins from calling DORestart on a missing animation.
		if (ani == null)
			doCoinTurn = false;
	}

	private void RenderCoins() 
	{
		lastCoins = (int)CoinBank.COINS;
		textType.text =  lastCoins.ToString("");	

		if (doCoinTurn==true)
			ani.DORestart(false);
	}

	void Update ()
	{
		if ( lastCoins !=  (int)CoinBank.COINS )
			RenderCoins();
	}
}
