/*
 * Keeps the coin, power-up, coinchinko-drop and trade-in balances in static obscured ints, loads
 * them from PlayerPrefsX in Start and saves each through its own Write method. Spend methods
 * subtract GameSettings costs without checking the balance, so callers check the matching Possible
 * or CanBuy method first. CoinCollected changes memory only, and the new values are stored on the
 * next WriteCoins. totalCoins tracks lifetime coins alongside StatisticsManager.
 */
using UnityEngine;

public class CoinBank : MonoBehaviour 
{
	/// <summary>
	/// PlayerPrefs keys; renaming one would orphan its stored value.
	/// </summary>
	string coinPrefs = "bank.coins";
	string powerUpPrefs = "bank.powerUps";
	string coinchinkoDropspPrefs = "bank.coinchinkoDrops";
	string tradeInPercentagePrefs = "bank.tradeInPercentage";
	string tradeInsUpgradedPrefs = "bank.tradeInsUpgraded";


	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt COINS;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt POWERUPS;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt COINCHINKODROPS;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TRADEINPERCENTAGE;
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt TRADEINSUPGRADED;
	
	/// <summary>
	/// Lifetime coins earned, loaded from statistics in Start and written back in WriteCoins;
	/// spending never lowers it.
	/// </summary>
	private int totalCoins;

	static private CoinBank _instance;
	static public CoinBank Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(CoinBank)) as CoinBank;
			}
			return _instance;
		}
	}
	
		void Start () {
		COINS = (int)PlayerPrefsX.GetLong(coinPrefs);
		POWERUPS = (int)PlayerPrefsX.GetLong(powerUpPrefs);
		COINCHINKODROPS = (int)PlayerPrefsX.GetLong(coinchinkoDropspPrefs);	
		
		// With nothing stored, the trade-in chance defaults to 5 and the upgrade count to 1, so
		// the first upgrade costs one increment.
		TRADEINPERCENTAGE = (int)PlayerPrefsX.GetLong(tradeInPercentagePrefs, 5);
		TRADEINSUPGRADED = (int)PlayerPrefsX.GetLong(tradeInsUpgradedPrefs, 1);

		totalCoins = StatisticsManager.statsObject.totalCoins;
	}

	public bool CanBuyTradeInIncrease ()
	{
		// The cost scales with the upgrade count. At count 3 the price is three increments, and
		// the balance must be strictly greater than that.
		if (COINS > GameSettings.COINSBANK_TRADEINCHANCE_INCREMENT_COST * TRADEINSUPGRADED) {
			return true;
		}
		return false;
	}

	public void BuyTradeInIncrease ()
	{
			// The scaled cost checked in CanBuyTradeInIncrease is taken; no balance check happens
			// here.
			COINS -= GameSettings.COINSBANK_TRADEINCHANCE_INCREMENT_COST * TRADEINSUPGRADED;
			WriteCoins ();
			// The count rises after the charge, so the next upgrade costs one more increment;
			// IncreaseTradeInPercentage saves it.
			TRADEINSUPGRADED += 1;
			IncreaseTradeInPercentage (GameSettings.COINSBANK_TRADEINCHANCE_INCREMENT);
	}

	public void WriteTradeInPercentage ()
	{
		PlayerPrefsX.SetLong(tradeInPercentagePrefs, TRADEINPERCENTAGE);
		PlayerPrefsX.SetLong(tradeInsUpgradedPrefs, TRADEINSUPGRADED);
	}

	public void IncreaseTradeInPercentage (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt amount)
	{
		TRADEINPERCENTAGE += amount;
		Debug.Log ("CoinBank.TRADEINPERCENTAGE " + TRADEINPERCENTAGE);
		// Clamped after adding, so 98 plus 5 becomes 100.
		if (TRADEINPERCENTAGE > 100) {
			TRADEINPERCENTAGE = 100;
		}
		WriteTradeInPercentage ();
	}

	public void WriteCoins()
	{
		// Also pushes the lifetime total into the statistics object.
		StatisticsManager.statsObject.totalCoins = totalCoins;
		PlayerPrefsX.SetLong(coinPrefs, COINS);
	}
	
	public void WritePowerUps()
	{
		PlayerPrefsX.SetLong(powerUpPrefs, POWERUPS);
	}
	
	public void PaidCoinchinkoDrop(bool changeScene)
	{
		// Sets the pachinko flags first, then either loads the scene or calls BuyDropIn on the
		// open GUI.
		PachinkoController.FORCEMODE = PachinkoController.Pachinko.setComplete;
		PachinkoController.paidDrop = true;

		if (changeScene)
		{
			ScenesManager.Instance.ToPachinko();
		} else {
			GUIPachinko.Instance.BuyDropIn();
		}
	}
	
	public void WriteCoinchinkoDrops()
	{
		PlayerPrefsX.SetLong(coinchinkoDropspPrefs, COINCHINKODROPS);
	}
	
	public void UseCoinChinkoDrop()
	{
		// Never drops below zero, and at zero nothing is written.
		if (COINCHINKODROPS > 0)
		{
			COINCHINKODROPS -= 1;
			WriteCoinchinkoDrops();
		}
	}

	public void DebugCoinchinkoDropPurchaseComplete ()
	{
		COINCHINKODROPS += (int)GameSettings.COINSBANK_COINCHINKOPACK;
		WriteCoinchinkoDrops();
		CoinchinkoDropPurchaseComplete (true);
	}

	public void CoinchinkoDropPurchaseComplete ()
	{
		// The parameterless overload always changes scene.
		CoinchinkoDropPurchaseComplete(true);
	}
	public void CoinchinkoDropPurchaseComplete (bool changeScene)
	{
		COINCHINKODROPS += (int)GameSettings.COINSBANK_COINCHINKOPACK;
		WriteCoinchinkoDrops();
		PaidCoinchinkoDrop(changeScene);
	}

	
	public void AddPowerups (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pwrUp)
	{
		POWERUPS += pwrUp;
		WritePowerUps();
	}
	
	public void RemovePowerUp ()
	{
		POWERUPS -= 1;
		WritePowerUps();
	}

	public void CoinCollected(int howMuch){
		// Neither value is saved here; WriteCoins stores them.
		totalCoins += howMuch;
		COINS += howMuch;
	}
	
	public void DebugAddCoins()
	{
		COINS += 200;
		WriteCoins(); 
	}

	public void DebugClearCoins()
	{
		COINS = 0;
		WriteCoins(); 
	}

	public bool BuyCardForCoinsPossible()
	{
		if (COINS >= (int)GameSettings.COINSBANK_CARDCOST)
		{
			return true;
		}
		return false;
	}
	
	public bool ContinuePossible()
	{
		if (COINS >= (int)GameSettings.COINSBANK_CONTINUECOST)
		{
			return true;
		}
		return false;
	}

	public int remainingCoins{
		get {
			// Coins still needed for a card, or 0 when affordable; with a cost of 100 and 60 coins
			// the result is 40.
			return BuyCardForCoinsPossible() ? 0: ((int)GameSettings.COINSBANK_CARDCOST-COINS);
		}
	}
	
	public void AddCoins(int howMany)
	{
		totalCoins += howMany;
		COINS += howMany;
		WriteCoins();
	}
	
	public void BuyCardForCoins()
	{
		AnalyticsManager.Instance.CardForCoinsSend();
		// No balance check happens here; BuyCharacterForCoins checks BuyCardForCoinsPossible
		// before calling this.
		COINS -= (int)GameSettings.COINSBANK_CARDCOST;
		WriteCoins();
	}
	
	public void BuyContinue()
	{
		COINS -= (int)GameSettings.COINSBANK_CONTINUECOST;
		WriteCoins();
	}
	
}
