using UnityEngine;

/// <summary>
/// The cherry power-ups. A cherry is spent on the start screen for a random power-up, which then
/// holds for the next run: the game reads CURRENTPOWERUP (Control, Spawner, PlayerClass). A new
/// game scene (after the run) starts without one.
/// </summary>
public class PowerupManager : MonoBehaviour
{
	/// <summary>
	/// none, then the power-ups named by the code and the localisation (powerup_*_title):
	/// wonkyWaves = rndSkip, noSlowDownWaves = noSlow, superCharged = noCooldown.
	/// </summary>
	public enum PowerUpType
	{
		none,
		wonkyWaves,
		noSlowDownWaves,
		superCharged
	}

	public static PowerUpType CURRENTPOWERUP = PowerUpType.none;

	/// <summary>
	/// Keeps the cherry button on the start screen while a power-up is active, for testing.
	/// </summary>
	public bool debug;

	/// <summary>
	/// The power-ups a cherry can give: those the game applies.
	/// </summary>
	public PowerUpType[] randomPowerUps = new PowerUpType[] { PowerUpType.wonkyWaves, PowerUpType.noSlowDownWaves, PowerUpType.superCharged };

	static private PowerupManager _instance;
	static public PowerupManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(PowerupManager)) as PowerupManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Spends one cherry and draws the power-up for the next run.
	/// </summary>
	public void SelectRandomPowerUp()
	{
		CoinBank.Instance.RemovePowerUp();
		CURRENTPOWERUP = randomPowerUps[GRND.Range(0, randomPowerUps.Length)];
	}

	/// <summary>
	/// The drawn power-up is thrown away; the cherry stays spent.
	/// </summary>
	public void DiscardPowerup()
	{
		CURRENTPOWERUP = PowerUpType.none;
	}

	/// <summary>
	/// A power-up lasts one run: the game scene is loaded again after every run.
	/// </summary>
	public void GameReady()
	{
		CURRENTPOWERUP = PowerUpType.none;
	}
}
