using UnityEngine;

/// <summary>
/// The registry of prefabs that the pools ("Game" and "Assets") spawn from, set in the inspector,
/// and the prop types that collections and statistics count.
/// </summary>
public class PoolHelper : MonoBehaviour
{
	static private PoolHelper _instance;
	static public PoolHelper Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(PoolHelper)) as PoolHelper;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The value indexes StatisticsManager.statsObject.propsHit (20 entries), so the order must not
	/// change and there can be at most 20 members.
	/// </summary>
	public enum Prop
	{
		coin,
		people,
		statue,
		tree,
		donut
	}

	[Header("Hit effects")]
	public GameObject blood;
	public GameObject bones;
	public GameObject morePropsDebris;
	public GameObject bombExplosion;
	public GameObject coinFall;

	[Header("Waves")]
	public GameObject coinWave;
	public GameObject ghostWave;
	public GameObject largeCoin;
	public GameObject newHighlight;
	public GameObject newHighscoreIngame;

	[Header("Players")]
	public GameObject resurrectFX;
	public GameObject shapeShiftFX;
	public GameObject shapeShiftIndicator;
	public GameObject skillActionType;
	public GameObject playerSelectedParticles;

	[Header("Revenge projectiles")]
	public GameObject superTrollProjectile;
	public GameObject superBombProjectile;
	public GameObject superBallProjectile;

	[Header("Boss")]
	public GameObject bossVehicle;
	public GameObject bossProjectile;
	public GameObject bossPeople;
	public GameObject bossProjectileExplosion;

	[Header("Cards")]
	public GameObject detailCard;
}
