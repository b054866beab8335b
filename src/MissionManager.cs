using System;
using UnityEngine;

/// <summary>
/// The missions: four slots (missionList, one MissionBase on each mission panel), opened by XP
/// level, each holding a mission to catch an amount of a prop or of passengers, over many runs or
/// in one. Progress comes from the run statistics (StatisticsManager.statsObject.propsHit against
/// its value when the round began, and perRunPeopleHit) and is saved with PlayerPrefsX. Missions
/// completed in a run earn XP at its end (XPLevelManager) and are replaced on the next round.
/// </summary>
public class MissionManager : MonoBehaviour
{
	public enum PanelMode
	{
		none,
		all,
		first
	}

	/// <summary>
	/// The four mission slots; GUILevelUpSequence animates slots 0 to 3.
	/// </summary>
	public MissionBase[] missionList;
	/// <summary>
	/// The XP level at which each slot opens.
	/// </summary>
	public int[] slotUnlockLevel = new int[] { 0, 1, 3, 5 };
	/// <summary>
	/// Per MissionBase.MissionType: the amount to catch at level 0 and what each XP level adds.
	/// </summary>
	public int[] baseTarget = new int[] { 20, 5, 30, 10 };
	public int[] targetPerLevel = new int[] { 10, 2, 15, 4 };
	/// <summary>
	/// Per MissionBase.MissionType: the XP a completed mission gives at level 0, plus rewardPerLevel
	/// a level.
	/// </summary>
	public int[] baseReward = new int[] { 50, 40, 50, 40 };
	public int rewardPerLevel = 10;

	public const string slotKey = "missions.slot";

	private bool loaded;
	/// <summary>
	/// propsHit when the round began; null until the first round of this session.
	/// </summary>
	private int[] propsBaseline;
	private Transform[] homeParents;
	private int[] homeSiblings;
	private Vector3[] homePositions;

	static private MissionManager _instance;
	static public MissionManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(MissionManager)) as MissionManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// From Control.Awake, once a round (a game scene) begins: finished missions make way for new
	/// ones, newly opened slots unlock, and progress counts from here.
	/// </summary>
	public void RoundRefresh()
	{
		Load();
		for (int i = 0; i < missionList.Length; i++)
		{
			MissionBase mission = missionList[i];
			// The level-up sequence of the last run may still hold the panel.
			ReturnHome(i);
			mission.isLocked = XPLevelManager.XPLevel < mission.unlockLevel;
			if (mission.isComplete)
			{
				NewMission(mission);
			}
			if (mission.OneRun())
			{
				mission.progress = 0;
			}
			mission.startProgress = mission.progress;
		}
		propsBaseline = (int[])StatisticsManager.statsObject.propsHit.Clone();
		Save();
		RefreshPanels();
	}

	/// <summary>
	/// From ScenesManager.GameReady: the panels show the saved missions.
	/// </summary>
	public void ShowMissions()
	{
		Load();
		RefreshPanels();
	}

	/// <summary>
	/// At game over and once the run statistics are written.
	/// </summary>
	public void SaveMissions()
	{
		Load();
		UpdateProgress();
		Save();
	}

	/// <summary>
	/// Brings progress up to date; true when an open slot holds a completed mission.
	/// </summary>
	public bool CheckForCompletedMissions()
	{
		Load();
		UpdateProgress();
		foreach (MissionBase mission in missionList)
		{
			if (mission.isComplete && !mission.isLocked)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Which panels show: all of them (pause list), the first open mission (in game) or none. Panels
	/// that the level-up sequence borrowed go back to their place first.
	/// </summary>
	public void SetMissionElements(PanelMode mode)
	{
		Load();
		UpdateProgress();
		int first = FirstShownMission();
		for (int i = 0; i < missionList.Length; i++)
		{
			ReturnHome(i);
			bool show = mode == PanelMode.all || (mode == PanelMode.first && i == first);
			missionList[i].panel.panelRoot.gameObject.SetActive(show);
			if (show)
			{
				missionList[i].panel.Refresh(missionList[i]);
			}
		}
	}

	/// <summary>
	/// The slot gets a new mission of another kind (the video-ad skip).
	/// </summary>
	public void ReplaceMission(MissionBase mission)
	{
		Load();
		MissionBase.MissionType oldType = mission.type;
		PoolHelper.Prop oldProp = mission.prop;
		NewMission(mission);
		if (mission.type == oldType && mission.prop == oldProp)
		{
			NewMission(mission);
		}
		Save();
		mission.panel.Refresh(mission);
	}

	/// <summary>
	/// Live progress on the visible panels during play.
	/// </summary>
	void Update()
	{
		if (!loaded || propsBaseline == null)
		{
			return;
		}
		if (Control.Instance == null || Control.Instance.mode != Control.State.gameplay)
		{
			return;
		}
		if (UpdateProgress())
		{
			foreach (MissionBase mission in missionList)
			{
				if (mission.panel.panelRoot.gameObject.activeInHierarchy)
				{
					mission.panel.Refresh(mission);
				}
			}
		}
	}

	/// <summary>
	/// Reads the saved slots (a new mission for an empty one) and remembers where each panel
	/// belongs. Runs once, on first use, whatever asks first.
	/// </summary>
	void Load()
	{
		if (loaded)
		{
			return;
		}
		loaded = true;

		homeParents = new Transform[missionList.Length];
		homeSiblings = new int[missionList.Length];
		homePositions = new Vector3[missionList.Length];
		for (int i = 0; i < missionList.Length; i++)
		{
			MissionBase mission = missionList[i];
			if (mission.panel == null)
			{
				mission.panel = mission.GetComponent<MissionPanel>();
			}
			if (mission.panel.panelRoot == null)
			{
				mission.panel.panelRoot = mission.panel.transform;
			}
			Transform root = mission.panel.panelRoot;
			homeParents[i] = root.parent;
			homeSiblings[i] = root.GetSiblingIndex();
			homePositions[i] = root.localPosition;

			mission.slot = i;
			mission.unlockLevel = i < slotUnlockLevel.Length ? slotUnlockLevel[i] : 0;
			mission.isLocked = XPLevelManager.XPLevel < mission.unlockLevel;

			int[] data = PlayerPrefsX.GetIntArray(slotKey + i);
			if (data.Length >= 6 && Enum.IsDefined(typeof(MissionBase.MissionType), data[0]) && Enum.IsDefined(typeof(PoolHelper.Prop), data[1]))
			{
				mission.type = (MissionBase.MissionType)data[0];
				mission.prop = (PoolHelper.Prop)data[1];
				mission.target = data[2];
				mission.progress = data[3];
				mission.isComplete = data[4] == 1;
				mission.xpReward = data[5];
			}
			else
			{
				NewMission(mission);
				Save(mission);
			}
			mission.startProgress = mission.progress;
		}
	}

	void Save()
	{
		foreach (MissionBase mission in missionList)
		{
			Save(mission);
		}
	}

	void Save(MissionBase mission)
	{
		PlayerPrefsX.SetIntArray(slotKey + mission.slot, new int[] {
			(int)mission.type, (int)mission.prop, mission.target, mission.progress, mission.isComplete ? 1 : 0, mission.xpReward });
	}

	/// <summary>
	/// A random mission sized to the XP level. Prop missions never ask for people: passengers have
	/// their own missions.
	/// </summary>
	void NewMission(MissionBase mission)
	{
		int type = GRND.Range(0, 4);
		mission.type = (MissionBase.MissionType)type;
		if (mission.type == MissionBase.MissionType.catchCertainProp || mission.type == MissionBase.MissionType.catchCertainPropOneRun)
		{
			Array props = Enum.GetValues(typeof(PoolHelper.Prop));
			do
			{
				mission.prop = (PoolHelper.Prop)props.GetValue(GRND.Range(0, props.Length));
			} while (mission.prop == PoolHelper.Prop.people);
		}
		else
		{
			mission.prop = PoolHelper.Prop.people;
		}
		int level = XPLevelManager.XPLevel;
		mission.target = baseTarget[type] + targetPerLevel[type] * level;
		mission.xpReward = baseReward[type] + rewardPerLevel * level;
		mission.progress = 0;
		mission.startProgress = 0;
		mission.isComplete = false;
	}

	/// <summary>
	/// Progress = progress when the round began + what this run caught; tutorial runs and rounds
	/// not yet begun count nothing. True when any mission changed.
	/// </summary>
	bool UpdateProgress()
	{
		if (propsBaseline == null || Control.tutorialRun)
		{
			return false;
		}
		bool changed = false;
		foreach (MissionBase mission in missionList)
		{
			if (mission.isLocked || mission.isComplete)
			{
				continue;
			}
			int progress = Mathf.Min(mission.startProgress + CaughtThisRun(mission), mission.target);
			if (progress != mission.progress)
			{
				mission.progress = progress;
				changed = true;
			}
			if (mission.progress >= mission.target)
			{
				mission.isComplete = true;
				changed = true;
			}
		}
		return changed;
	}

	int CaughtThisRun(MissionBase mission)
	{
		if (mission.type == MissionBase.MissionType.catchPassengers || mission.type == MissionBase.MissionType.catchPassengersOneRun)
		{
			return Mathf.Max((int)StatisticsManager.perRunPeopleHit, 0);
		}
		int p = (int)mission.prop;
		int[] propsHit = StatisticsManager.statsObject.propsHit;
		if (p >= propsHit.Length || p >= propsBaseline.Length)
		{
			return 0;
		}
		return Mathf.Max(propsHit[p] - propsBaseline[p], 0);
	}

	/// <summary>
	/// The in-game panel: the first open mission still to do, else the first open one.
	/// </summary>
	int FirstShownMission()
	{
		int firstOpen = 0;
		for (int i = missionList.Length - 1; i >= 0; i--)
		{
			if (!missionList[i].isLocked)
			{
				firstOpen = i;
			}
		}
		for (int i = 0; i < missionList.Length; i++)
		{
			if (!missionList[i].isLocked && !missionList[i].isComplete)
			{
				return i;
			}
		}
		return firstOpen;
	}

	void ReturnHome(int i)
	{
		Transform root = missionList[i].panel.panelRoot;
		if (root.parent == homeParents[i])
		{
			return;
		}
		root.SetParent(homeParents[i], false);
		root.SetSiblingIndex(homeSiblings[i]);
		root.localPosition = homePositions[i];
	}

	void RefreshPanels()
	{
		foreach (MissionBase mission in missionList)
		{
			mission.panel.Refresh(mission);
		}
	}
}
