using UnityEngine;

/// <summary>
/// Experience levels. A finished run earns XP by type (waves beaten, coins and passengers
/// collected, missions completed); RunOver adds it to the saved level progress and hands the
/// numbers to GUILevelUpSequence, which counts them into the gauge and then shows the teasers.
/// GetLevelReq(n) is the XP needed to go from level n to n+1.
/// </summary>
public class XPLevelManager : MonoBehaviour
{
	public const string levelKey = "xp.level";
	public const string pointsKey = "xp.points";

	/// <summary>
	/// Translation keys of the XP types, in the order of GetPoints and GetXP.
	/// </summary>
	public string[] xpTypes = new string[] { "generic_waves", "generic_coins", "generic_passengers", "mission_GUI_panel_headline" };
	/// <summary>
	/// XP for one point of each type but missions, which give their own reward.
	/// </summary>
	public int[] xpPerPoint = new int[] { 10, 1, 2, 0 };
	/// <summary>
	/// One entry a level, 0 to 11; levels past the last reuse it. The XP list shows levels 1 to 10
	/// (XPElementSpawner), which have reward texts xp_level1_bonus to xp_level10_bonus.
	/// </summary>
	public int[] levelRequirements = new int[] { 100, 200, 300, 450, 600, 800, 1000, 1250, 1500, 1800, 2100, 2500 };

	const int wavesType = 0;
	const int coinsType = 1;
	const int passengersType = 2;
	const int missionsType = 3;

	private int[] points = new int[4];
	private int[] xp = new int[4];
	private bool runActive;

	static private XPLevelManager _instance;
	static public XPLevelManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(XPLevelManager)) as XPLevelManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The saved level.
	/// </summary>
	public static int XPLevel
	{
		get
		{
			return PlayerPrefsX.GetInt(levelKey, 0);
		}
		private set
		{
			PlayerPrefsX.SetInt(levelKey, value);
		}
	}

	/// <summary>
	/// XP gathered towards the next level.
	/// </summary>
	public static int XPPoints
	{
		get
		{
			return PlayerPrefsX.GetInt(pointsKey, 0);
		}
		private set
		{
			PlayerPrefsX.SetInt(pointsKey, value);
		}
	}

	public int GetLevelReq(int level)
	{
		return levelRequirements[Mathf.Clamp(level, 0, levelRequirements.Length - 1)];
	}

	public int GetLevelAmount()
	{
		return levelRequirements.Length;
	}

	/// <summary>
	/// The last run's count of type i (waves, coins, passengers, missions).
	/// </summary>
	public int GetPoints(int i)
	{
		return points[i];
	}

	public int GetPointsLength()
	{
		return points.Length;
	}

	/// <summary>
	/// The XP the last run's type i earned.
	/// </summary>
	public int GetXP(int i)
	{
		return xp[i];
	}

	public void StartGame()
	{
		for (int i = 0; i < points.Length; i++)
		{
			points[i] = 0;
			xp[i] = 0;
		}
		runActive = true;
	}

	/// <summary>
	/// From Control.ShowTeasers at the end of a high-score run. A run is counted once: a later
	/// call for the same run (the share panel's close callback after a declined continue) is
	/// ignored, so it cannot cut the running tally short.
	/// </summary>
	public void RunOver()
	{
		if (!runActive)
		{
			return;
		}
		runActive = false;
		int xpOld = XPPoints;
		int levelOld = XPLevel;

		points[wavesType] = Mathf.Max(Control.Instance.wavesBeaten, 0);
		points[coinsType] = (int)StatisticsManager.perRunCoinsCollected;
		points[passengersType] = (int)StatisticsManager.perRunPeopleHit;
		for (int i = 0; i < missionsType; i++)
		{
			xp[i] = points[i] * xpPerPoint[i];
		}

		// Missions completed in this run; they are replaced by new ones on the next round.
		MissionManager.Instance.CheckForCompletedMissions();
		points[missionsType] = 0;
		xp[missionsType] = 0;
		foreach (MissionBase mission in MissionManager.Instance.missionList)
		{
			if (mission.isComplete && !mission.isLocked)
			{
				points[missionsType]++;
				xp[missionsType] += mission.xpReward;
			}
		}

		int gained = 0;
		for (int i = 0; i < xp.Length; i++)
		{
			gained += xp[i];
		}

		// Same carry-over as the gauge: reaching the requirement exactly is a level up with 0 left.
		int level = levelOld;
		int progress = xpOld + gained;
		while (progress >= GetLevelReq(level))
		{
			progress -= GetLevelReq(level);
			level++;
		}
		XPLevel = level;
		XPPoints = progress;

		GUILevelUpSequence.Instance.RunOver(gained, xpOld, levelOld);
	}
}
