using DG.Tweening;
using UnityEngine;

/// <summary>
/// After the power-up is accepted, its card shows in the game GUI with an activation animation
/// and stays while the power-up holds.
/// </summary>
public class PowerupActivateAnimation : MonoBehaviour
{
	public GameObject cardRoot;
	public PowerUpCard card;
	public DOTweenAnimation activateAnimation;

	static private PowerupActivateAnimation _instance;
	static public PowerupActivateAnimation Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(PowerupActivateAnimation)) as PowerupActivateAnimation;
			}
			return _instance;
		}
	}

	void Awake()
	{
		cardRoot.SetActive(false);
	}

	public void InitPowerupCard()
	{
		cardRoot.SetActive(true);
		card.SetCard();
		activateAnimation.DORestart(false);
	}

	/// <summary>
	/// The card goes when the power-up is discarded or cleared for a new game scene.
	/// </summary>
	void Update()
	{
		if (cardRoot.activeSelf && PowerupManager.CURRENTPOWERUP == PowerupManager.PowerUpType.none)
		{
			cardRoot.SetActive(false);
		}
	}
}
