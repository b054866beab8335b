using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Missions and XP in the game GUI: the animations of the level-up sequence calling back when done,
/// the level-up panel's headline, reward text and OK button, the start screen's mission button, and
/// the pause menu with its resume button and the mission / XP tabs (the XP level list).
/// </summary>
public static class ProgressionGui
{
	public static void Build(Transform r, GameObject start)
	{
		LevelUpPanel(r.GetComponentInChildren<GUILevelUpSequence>(true));
		GUIGamePause pause = r.GetComponentInChildren<GUIGamePause>(true);
		PauseMenu(pause);
		MissionButton(start.transform);
	}

	static void LevelUpPanel(GUILevelUpSequence seq)
	{
		// Each type line and each completed mission plays its animation, whose end moves the tally on.
		foreach (GameObject go in new[] { seq.typeAni, seq.missionAttachAni })
		{
			DOTweenAnimation ani = go.GetComponent<DOTweenAnimation>();
			ani.animationType = DOTweenAnimationType.Scale;
			ani.optionalBool0 = true;
			ani.endValueFloat = 1.2f;
			ani.duration = 0.6f;
			ani.isIndependentUpdate = true;
			ani.autoPlay = ani.autoKill = false;
			ani.hasOnComplete = true;
			ani.onComplete.AddListener(seq.AniDone);
		}
		Transform panel = seq.xpUpPanel.transform;
		Make.Text("Headline", panel).gameObject.Add<GUI_XP_Level>();
		Make.Text("Reward", panel).gameObject.Add<GUIXPLevelUpRewardDescription>();
		Make.Ui("LevelUpOk", panel, typeof(Image)).Add<Button>().onClick.AddListener(seq.LevelUpDone);
	}

	static void PauseMenu(GUIGamePause pause)
	{
		Transform menu = pause.pauseMenu.transform;
		Make.Ui("ResumeButton", menu, typeof(Image)).Add<Button>().onClick.AddListener(() => pause.PauseGame(false));

		GUIMission_XP_Menu tabs = menu.gameObject.Add<GUIMission_XP_Menu>();
		tabs.missionButton = Make.Ui("MissionTab", menu, typeof(Image)).Add<Button>();
		tabs.missionButton.onClick.AddListener(tabs.ShowMissionMenu);
		tabs.xpButton = Make.Ui("XPTab", menu, typeof(Image)).Add<Button>();
		tabs.xpButton.onClick.AddListener(tabs.ShowXPMenu);
		tabs.missionPanel = Make.Ui("MissionTabPanel", menu, typeof(Image));
		tabs.xpPanel = Make.Ui("XPTabPanel", menu);

		Transform xp = tabs.xpPanel.transform;
		Make.Text("Headline", xp).gameObject.Add<GUI_XP_Level>();
		ScrollRect scroll = Make.Ui("Scroll", xp).Add<ScrollRect>();
		GameObject list = Make.Ui("XPList", scroll.transform);
		scroll.content = (RectTransform)list.transform;
		XPElementSpawner spawner = list.Add<XPElementSpawner>();
		spawner.scrollRect = scroll;
		spawner.elementPrefab = XPRow();
	}

	static GameObject XPRow()
	{
		GameObject go = Make.Prefab("XPListElement", typeof(RectTransform));
		XPListElement row = go.Add<XPListElement>();
		row.levelText = Make.Text("Level", go.transform);
		row.xpText = Make.Text("XP", go.transform);
		row.bonusText = Make.Text("Bonus", go.transform);
		row.reachedMark = Make.Ui("Reached", go.transform, typeof(Image));
		return go;
	}

	/// <summary>The start screen's mission button (shown while the XP option is on) opens the pause list; it shows the level.</summary>
	static void MissionButton(Transform start)
	{
		GameObject go = Make.Ui("MissionButtonManager", start);
		go.SetActive(false);
		GameObject button = Make.Ui("StartMissionButton", go.transform, typeof(Image), typeof(Button), typeof(GUIMissionMenuButtonInGame));
		Make.Text("Level", button.transform).gameObject.Add<GUIXPLevel>();
		go.Add<GUI_MissionButtonManager>().missionButton = button;
		go.SetActive(true);
	}
}
