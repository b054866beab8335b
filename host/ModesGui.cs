using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The buttons of the game mode menu (GUIModeMenuManager, wired in the inspector): the start screen's
/// mode button, forward, back and done in the menu, the 2/4/8 player buttons; and the game scene's basketball hoop.
/// </summary>
public static class ModesGui
{
	public static void Build(Transform r, GameObject start)
	{
		GUIModeMenuManager menu = r.Find("ModeMenuManager").GetComponent<GUIModeMenuManager>();
		Button(start.transform, "ModeMenuButton").onClick.AddListener(menu.EnterGameModeMenu);
		Transform m = menu.modeMenu.transform;
		Button(m, "ModeForward").onClick.AddListener(menu.ModeForward);
		Button(m, "ModeBackward").onClick.AddListener(menu.ModeBackward);
		Button(m, "ModeDone").onClick.AddListener(menu.ResetModeManager);
		Transform players = Make.Ui("PlayerButtons", m).transform;
		foreach (int n in new[] { 2, 4, 8 })
			Button(players, "Players" + n).gameObject.Add<GUI_GameModePlayerSelection>().players = n;
		// The cup score texts blink the round's and the cup's winner.
		foreach (TMPro.TextMeshProUGUI score in r.GetComponentInChildren<GUI_cupScores>(true).scores)
		{
			UGUI_ImageColorFlickr flickr = score.GetComponent<UGUI_ImageColorFlickr>();
			flickr.cycleMode = UGUI_ImageColorFlickr.Mode.text;
			flickr.wait = 0.2f;
		}
	}

	static Button Button(Transform parent, string name) => Make.Ui(name, parent, typeof(Image)).Add<Button>();

	/// <summary>The basketball hoop of the game scene: a trigger across the lanes up the road, where the dead players' balls pass.</summary>
	public static void Hoop(Transform parent)
	{
		GameObject go = Make.Obj("HoopGame", parent);
		go.SetActive(false);
		HoopGame game = go.Add<HoopGame>();
		game.hoop = Make.Obj("Hoop", go.transform);
		game.hoop.transform.position = new Vector3(-15f, 0f, 0f);
		PrefabWaves.Box(game.hoop, new Vector3(0f, 2f, 0f), new Vector3(1f, 4f, 14f)).isTrigger = true;
		game.hoop.Add<BasketballTrigger>();
		go.SetActive(true);
	}
}
