using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Panel = GuiOverlayWindowManager.Panel;

/// <summary>
/// The social side of the GUI: UM_SocialManager on PROGRESS with the start screen's leaderboard and
/// achievements buttons (the leaderboard also at game over), the record and share-last buttons (Everyplay), the pachinko result's share
/// buttons and the share button of the pachinko share panel.
/// </summary>
public static class SharingGui
{
	public static void Build(Transform p, GameObject[] roots, GameObject overlayWindow)
	{
		UM_SocialManager social = p.gameObject.Add<UM_SocialManager>();
		Transform start = roots[(int)ScenesManager.GScenes.gameGui].transform.Find("STARTSCREEN_GROUP");
		Button(start, "LeaderboardButton", social.ShowLeaderBoard);
		Button(start, "AchievementsButton", social.ShowAchievements);
		Button(start.parent.Find("GAMEOVER_GROUP"), "GameOverLeaderboardButton", social.ShowLeaderBoard);
		Recording(start);

		GUIPachinko pachinko = roots[(int)ScenesManager.GScenes.pachinkoGui].GetComponentInChildren<GUIPachinko>(true);
		Button(pachinko.bottomBarShare.transform, "ShareCoinsBarButton", pachinko.ShareCoinsScore);
		Button(pachinko.shareMiddle.transform, "ShareCoinsButton", pachinko.ShareCoinsScore);
		GuiOverlayWindowManager overlay = overlayWindow.GetComponent<GuiOverlayWindowManager>();
		GameObject coinShare = overlay.panels[(int)Panel.pachinkoCoinShare];
		Button(coinShare.transform, "ShareCoinsOkButton", coinShare.GetComponent<GUIOverlayWindowPachinkoCoinsShare>().ShareCoins);
	}

	static Button Button(Transform parent, string name, UnityAction onClick)
	{
		Button button = Make.Ui(name, parent, typeof(Image)).Add<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	/// <summary>The record button (record and stop faces) and the share-last button, made inactive until wired.</summary>
	static void Recording(Transform start)
	{
		GameObject go = Make.Ui("RecordButton", start, typeof(Image));
		go.SetActive(false);
		GUI_Button_Everyplay_Record record = go.Add<GUI_Button_Everyplay_Record>();
		record.recordButton = Make.Ui("RecordFace", go.transform, typeof(Image));
		record.stopButton = Make.Ui("StopFace", go.transform, typeof(Image));
		go.Add<Button>().onClick.AddListener(record.ClickButton);
		go.SetActive(true);

		Button(start, "ShareLastButton", Everyplay.ShowSharingModal).gameObject.Add<GUI_Button_Everyplay_ShareLast>();
	}
}
