/*
 * Shows the USE object while any coinchinko drops remain and the BUY object otherwise. It starts
 * with BUY in Awake and switches only when the count crosses zero.
 */
using UnityEngine;

public class GUI_ManageCoinchinkoDropButtons : MonoBehaviour
{
	public GameObject USE;
	public GameObject BUY;

	/// <summary>
	/// Tracks which of the two objects is showing, so SetActive runs only on a flip.
	/// </summary>
	private bool useOn;

	void Awake ()
	{
		useOn = false;

		USE.SetActive(false);
		BUY.SetActive(true);
	}
	
	void Update ()
	{
		if ((int)CoinBank.COINCHINKODROPS > 0)
		{
			if (useOn == false)
			{
				useOn = true;
				USE.SetActive(true);
				BUY.SetActive(false);
			}
		}
		else
		{
			if (useOn == true)
			{
				useOn = false;
				USE.SetActive(false);
				BUY.SetActive(true);
			}
		}
	}
}
