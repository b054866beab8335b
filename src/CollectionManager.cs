/*
 * Routes each pickup or hit into the coin balance, statistics and Control, and ignores everything
 * once Control is in the gameover state. The shorter overloads fill in a {-1,-1} avatar pair and
 * class 0. A playerNumber of -1 marks a collection not made by a player.
 */
using UnityEngine;


public class CollectionManager : MonoBehaviour
{
	static private CollectionManager _instance;
	static public CollectionManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(CollectionManager)) as CollectionManager;
			}
			return _instance;
		}
	}
	
	void Start ()
	{	
	}

	
	public void RegisterCollection(PoolHelper.Prop propType, int playerNumber)
	{
		RegisterCollection(propType, new int[]{-1,-1}, 0, playerNumber);
	}
	
	public void RegisterCollection(PoolHelper.Prop propType, int collectorClass, int playerNumber)
	{
		RegisterCollection(propType, new int[]{-1,-1}, collectorClass, playerNumber);
	}

	public void RegisterCollection(PoolHelper.Prop propType, int[] avt, int playerNumber)
	{
		RegisterCollection(propType, avt, 0, playerNumber);
	}	
	
	public void RegisterCollection(PoolHelper.Prop propType, int[] peopleAvt, int collectorClass, int playerNumber)
	{
		if (Control.Instance.mode != Control.State.gameover)
		{
			switch(propType)
			{
			case PoolHelper.Prop.coin:
				// Owning any card of coinDoublerClass doubles each coin: a count of 0 gives 1
				// coin, and any other count gives 2.
				if (CharacterClassData.Instance.ReturnClassCount(CharacterClassData.Instance.coinDoublerClass) != 0)
				{
					CoinBank.Instance.CoinCollected(2);
					StatisticsManager.CollectCoins(2);
				}	else {
					CoinBank.Instance.CoinCollected(1);
					StatisticsManager.CollectCoins(1);
				}				
				
				// Control hears of the coin even when playerNumber is -1; only the prop-hit
				// statistic needs a player.
				Control.Instance.Collected(propType, playerNumber);
				if (playerNumber != -1)
				{
					StatisticsManager.PropsHit(propType);
				}
				break;
			case PoolHelper.Prop.people:
				// People hit by a player count as collected; with -1 they are recorded as a death
				// instead.
				if (playerNumber != -1)
				{
					Control.Instance.Collected(propType, playerNumber);
					StatisticsManager.PeopleHit (peopleAvt);
				}
				else
				{
					StatisticsManager.PeopleDeath (peopleAvt);
				}
				break;
			default:
				// Other prop types only update statistics, and only when a player is involved.
				if (playerNumber != -1)
				{
					StatisticsManager.PropsHit(propType);
				}
				break;
			}
		}
	}
	
}
