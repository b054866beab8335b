using UnityEngine;

/// <summary>
/// One mission slot, on the root of its panel in the mission list (GUIButtonSkipMissionVideoAd
/// finds it there). MissionManager fills, saves and advances it from the run statistics: catch an
/// amount of a certain prop or of passengers, over any number of runs or within one run.
/// </summary>
public class MissionBase : MonoBehaviour
{
	public enum MissionType
	{
		catchCertainProp,
		catchCertainPropOneRun,
		catchPassengers,
		catchPassengersOneRun
	}

	public MissionType type;
	/// <summary>
	/// The prop to catch, for the prop missions.
	/// </summary>
	public PoolHelper.Prop prop;
	public int target;
	public int progress;
	public int xpReward;
	public bool isComplete;
	/// <summary>
	/// The slot opens at XP level unlockLevel.
	/// </summary>
	public bool isLocked;
	public int unlockLevel;
	/// <summary>
	/// The slot's place in MissionManager.missionList.
	/// </summary>
	public int slot;
	/// <summary>
	/// The panel showing this mission; the one on this object when not set.
	/// </summary>
	public MissionPanel panel;

	/// <summary>
	/// Progress when the current run began; one-run missions start each run from 0.
	/// </summary>
	[System.NonSerialized]
	public int startProgress;

	public bool OneRun()
	{
		return type == MissionType.catchCertainPropOneRun || type == MissionType.catchPassengersOneRun;
	}

	public string TranslationKey()
	{
		switch (type)
		{
		case MissionType.catchCertainProp:
			return "mission_catch_certain_prop";
		case MissionType.catchCertainPropOneRun:
			return "mission_catch_certain_prop_oneRun";
		case MissionType.catchPassengers:
			return "mission_catch_passengers";
		default:
			return "mission_catch_passengers_oneRun";
		}
	}

	/// <summary>
	/// The reward of a finished video ad (GUIButtonSkipMissionVideoAd): this slot gets a new
	/// mission.
	/// </summary>
	public void SkipMission()
	{
		MissionManager.Instance.ReplaceMission(this);
	}
}
