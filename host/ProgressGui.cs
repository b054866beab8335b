/*
 * Builds the GUI object tree in code: a GUI camera carrying ScenesManager, a tilted game camera,
 * and a 1920 by 1080 canvas under which each screen root is created and wired to the components
 * that drive it. Build is the only entry point. It fills ScenesManager.GUIScenes with one root per
 * GScenes value, then adds the speech bubbles, the overlay window and, last, the transition fader.
 * Each private helper creates objects, adds a component and assigns the new children, texts and
 * DOTweenAnimation components to that component's public fields. Order matters wherever one built
 * part is handed to another.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GUI side of "Progress": the GUI camera "NewGUI" with ScenesManager, the game camera root, the
/// canvas with the screen roots of ScenesManager.GUIScenes (indexed by GScenes), the transition fader,
/// the speech bubbles and the overlay window.
/// </summary>
public static class ProgressGui
{
	/// <summary>
	/// spawnAttach is not built here; it is slotted into GUIScenes as given. missions has its
	/// missionList replaced by a new array further down, and wait receives the card-collection wait
	/// panel.
	/// </summary>
	public static void Build(Transform p, GameObject spawnAttach, MissionManager missions, CollectionWaitController wait)
	{
		GameObject newGui = Make.Obj("NewGUI", p);
		// The camera made on NewGUI is kept so that it can be handed to the
		// ScreenOrientationManager on the canvas.
		Camera guiCam = ProgressScene.Camera(newGui);
		ScenesManager sm = newGui.Add<ScenesManager>();

		// The root sits 14 up and 24 back and is pitched 30 degrees about X, so it faces down and
		// forward. GUIScenes stores this root, while ScenesManager.GameCamera stores its child
		// camera object.
		GameObject camRoot = Make.Obj("GAMECAMERA", p); camRoot.transform.position = new Vector3(0f, 14f, -24f); camRoot.transform.eulerAngles = new Vector3(30f, 0f, 0f);
		GameObject gameCam = Make.Obj("GameCamera", camRoot.transform);
		ProgressScene.Camera(gameCam);
		// The VHS rewind filter is added on the camera object itself and handed to
		// CameraGlitchHandler as glitchEffect, so both components live on the same object.
		gameCam.Add<CameraGlitchHandler>().glitchEffect = gameCam.Add<CameraFilterPack_TV_VHS_Rewind>();
		sm.GameCamera = gameCam;

		GameObject canvas = Make.Ui("Canvas", p, typeof(Canvas), typeof(GraphicRaycaster));
		((RectTransform)canvas.transform).sizeDelta = new Vector2(1920f, 1080f);
		canvas.Add<ScreenOrientationManager>().guiCamera = guiCam;
		Transform c = canvas.transform;

		// The array has one slot fewer than GScenes has members. Each member assigned below must
		// cast to an index under that length, or the store throws IndexOutOfRangeException, and
		// any slot that is not assigned stays null.
		var roots = new GameObject[Enum.GetValues(typeof(ScenesManager.GScenes)).Length - 1];
		roots[(int)ScenesManager.GScenes.cardCollection] = CollectionScreens.Collection(c);
		roots[(int)ScenesManager.GScenes.singleReveal] = CollectionScreens.SingleReveal(c);
		roots[(int)ScenesManager.GScenes.doublesSelection] = CollectionScreens.DoublesSelection(c);
		roots[(int)ScenesManager.GScenes.noDoublesReveal] = CollectionScreens.NoDoublesReveal(c);
		roots[(int)ScenesManager.GScenes.fullSetReveal] = CollectionScreens.FullSetReveal(c);
		roots[(int)ScenesManager.GScenes.gameGui] = GameGui(c, missions);
		roots[(int)ScenesManager.GScenes.gameCamera] = camRoot;
		roots[(int)ScenesManager.GScenes.spawnAttach] = spawnAttach;
		// The pachinko and options scenes are built under p, outside the canvas, while their GUI
		// halves go under the canvas.
		roots[(int)ScenesManager.GScenes.pachinko] = PachinkoScreen.Build(p);
		roots[(int)ScenesManager.GScenes.pachinkoGui] = PachinkoScreen.BuildGui(c);
		roots[(int)ScenesManager.GScenes.options] = OptionsScreen.Build(p);
		// The options GUI is built from the options root already stored in the array, so this must
		// come after the options entry.
		roots[(int)ScenesManager.GScenes.optionsGui] = OptionsScreen.BuildGui(c, roots[(int)ScenesManager.GScenes.options]);
		sm.GUIScenes = roots;
		// Called only after the filled array is stored on sm.
		OptionsScreen.StartButton(sm);
		// The wait panel is a child of the card collection root, so it is hidden whenever that
		// root is inactive. The same object is given to CollectionWaitController.attach.
		sm.ccWaitPanel = Make.Ui("WaitPanel", roots[(int)ScenesManager.GScenes.cardCollection].transform);
		wait.attach = sm.ccWaitPanel;

		Bubbles(c);
		// The overlay must exist before the three calls below, which all receive sm.overlayWindow.
		// PowerupGui also needs the game GUI root, which is already in the array.
		sm.overlayWindow = Overlay(c);
		ServicesHost.OverlayButtons(sm.overlayWindow);
		PowerupGui.Build(roots[(int)ScenesManager.GScenes.gameGui], sm.overlayWindow);
		SharingGui.Build(p, roots, sm.overlayWindow);
		// The transition object is created last under the canvas, so it is the final sibling, and
		// Unity UI draws its black fader over every screen root, the bubbles and the overlay.
		GameObject transition = Make.Ui("TRANSITION", c);
		TransitionManager tm = transition.Add<TransitionManager>();
		tm.fader = Make.Ui("Fader", transition.transform).Add<Image>();
		tm.fader.color = Color.black;
	}

	/// <summary>
	/// A wrapper over Make.Ui that also sets the active state. Groups and panels made with active
	/// false start hidden until game code shows them.
	/// </summary>
	static GameObject Ui(string name, Transform parent, bool active = true)
	{
		GameObject go = Make.Ui(name, parent);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adds a DOTweenAnimation with its default settings. Callers that need a particular tween, as
	/// Continue does, change its fields afterwards.
	/// </summary>
	static DOTweenAnimation Tween(GameObject go) => go.Add<DOTweenAnimation>();

	/// <summary>The HUD of the game screen: start, play and game-over groups under GUIGame, and the panels the game drives.</summary>
	static GameObject GameGui(Transform c, MissionManager missions)
	{
		GameObject root = Make.Ui("GAME_GUI", c);
		Transform r = root.transform;
		GUIGame gui = root.Add<GUIGame>();

		// Permanent holds the counters and announcers that are not part of the three groups handed
		// to GUIGame.
		Transform permanent = Make.Ui("Permanent", r).transform;
		Make.Text("Coins", permanent).gameObject.Add<GUICoinsUpdater>();
		Make.Text("Cherries", permanent).gameObject.Add<GUICherriesUpdater>();
		Make.Text("Record", permanent).gameObject.Add<GUIHighscore>();
		TextMeshProUGUI messenger = Make.Text("Messenger", permanent);
		// Messenger and WaveAnnounce each carry their own UpdateTimer next to the component that
		// uses their text.
		messenger.gameObject.Add<UpdateTimer>();
		messenger.gameObject.Add<GUIMessenger>();
		TextMeshProUGUI wave = Make.Text("WaveAnnounce", permanent);
		wave.gameObject.Add<UpdateTimer>();
		// The wave text's tween is added but kept in no field, unlike the Mode text's tween, which
		// is stored in mode.ani.
		Tween(wave.gameObject);
		wave.gameObject.Add<GuiWaveAnnounce>();
		TextMeshProUGUI modeText = Make.Text("Mode", permanent);
		GUIMode mode = modeText.gameObject.Add<GUIMode>();
		mode.ani = Tween(modeText.gameObject);
		mode.ribbon = Make.Ui("Ribbon", permanent).Add<Image>();

		// The start group is left active, so of the three groups given to GUIGame it is the only
		// one visible at first. The play and game-over groups are made inactive below.
		GameObject start = Make.Ui("STARTSCREEN_GROUP", r);
		gui.logoRoot = Make.Ui("Logo", start.transform);
		GameCharacterSelectionManager select = start.Add<GameCharacterSelectionManager>();
		select.selectModeButton = Make.Ui("SelectModeButton", start.transform, typeof(Image)).Add<Button>();
		// Only this button is wired in code, to the selection manager's ClickButton. The start
		// button below relies on its GUIButtonStartGame component.
		select.selectModeButton.onClick.AddListener(select.ClickButton);
		start.Add<GUIGameStartControls>();
		Make.Ui("StartButton", start.transform, typeof(Image), typeof(Button), typeof(GUIButtonStartGame));
		CollectionScreens.StartButtons(start.transform);
		PachinkoScreen.StartButtons(start.transform);
		CharacterSetup.StartButtons(start.transform);

		GameObject play = Ui("PLAY_GROUP", r, false);
		Make.Text("Waves", play.transform).gameObject.Add<GUIWavesUpdater>();
		Make.Text("Passengers", play.transform).gameObject.Add<GUIPassengersUpdater>();
		gui.policeIcon = Make.Ui("PoliceIcon", play.transform);
		gui.jumpSprite = Make.Ui("JumpSprite", play.transform);

		GameObject over = Ui("GAMEOVER_GROUP", r, false);
		// Each group is handed over as a one-element array.
		gui.startGroup = new[] { start };
		gui.playGroup = new[] { play };
		gui.gameOverGroup = new[] { over };
		// The game-over contents are built into the group created above, which is already
		// inactive.
		GameOverGui.Build(r, over);

		// The continue panel and the photo-share explainer are children of the game GUI root, and
		// both start hidden.
		gui.continuePanel = Continue(r);
		GameObject explain = Ui("PhotoShareExplain", r, false);
		GUIOverlayExplainScoreShare explainer = explain.Add<GUIOverlayExplainScoreShare>();
		explainer.photo = Make.Ui("Photo", explain.transform).Add<Image>();
		explainer.background = Make.Ui("Background", explain.transform).Add<Image>();
		gui.photoShareExplain = explainer;

		ScoreDisplay(r);
		EndMessages(r);
		ModeMenu(r, start);
		// ModesGui and ProgressionGui also receive the start group.
		ModesGui.Build(r, start);
		LevelUp(r);
		Incident(r);
		MissionList(r, missions);
		GameObject pause = Make.Ui("Pause", r);
		// Pause itself stays active; only its PauseMenu child starts hidden.
		pause.Add<GUIGamePause>().pauseMenu = Ui("PauseMenu", pause.transform, false);
		ProgressionGui.Build(r, start);
		GameObject powerup = Make.Ui("PowerupActivate", r);
		PowerupActivateAnimation activate = powerup.Add<PowerupActivateAnimation>();
		// The PowerUpCard and its activation tween share the Card object, and the card's title and
		// description texts are its children.
		activate.cardRoot = Make.Ui("Card", powerup.transform);
		activate.card = PowerCard(activate.cardRoot);
		activate.activateAnimation = Tween(activate.cardRoot);
		return root;
	}

	static PowerUpCard PowerCard(GameObject go)
	{
		PowerUpCard card = go.Add<PowerUpCard>();
		card.title = Make.Text("Title", go.transform);
		card.description = Make.Text("Description", go.transform);
		return card;
	}

	static GUIContinueDone Continue(Transform r)
	{
		GameObject go = Ui("Continue", r, false);
		GUIContinueDone cont = go.Add<GUIContinueDone>();
		cont.videoAdButton = Make.Ui("VideoAdButton", go.transform, typeof(Image)).Add<Button>();
		// Only the video button is wired in code. The coin and cancel buttons carry their own
		// button components.
		cont.videoAdButton.onClick.AddListener(cont.WatchAdVideo);
		GameObject coins = Make.Ui("ContinueForCoins", go.transform, typeof(Image), typeof(Button), typeof(GUIButtonContinueForCoins));
		Make.Text("Cost", coins.transform).gameObject.Add<GUI_ContinueCost>();
		Make.Ui("Cancel", go.transform, typeof(Image), typeof(Button), typeof(GUIButtonContinueCancel));
		// The skull shrinks over the continue time; when it is gone the offer times out.
		DOTweenAnimation skull = Tween(Make.Ui("Skull", go.transform, typeof(Image)));
		// Scale with optionalBool0 set uses endValueFloat on all three axes, so the target scale
		// is (0, 0, 0), reached over 5 seconds.
		skull.animationType = DG.Tweening.Core.DOTweenAnimationType.Scale;
		skull.optionalBool0 = true;
		skull.endValueFloat = 0f;
		skull.duration = 5f;
		// Independent update drives the tween with unscaled time, so the countdown keeps running
		// while Time.timeScale is 0.
		skull.isIndependentUpdate = true;
		// With autoPlay off, the tween is created paused and must be started through skullAni.
		// With autoKill off, it survives completion and can be restarted for the next offer.
		skull.autoPlay = skull.autoKill = false;
		// Without hasOnComplete, the listener added below is never attached to the tween, and
		// ContinueTimeOut would not fire.
		skull.hasOnComplete = true;
		skull.onComplete.AddListener(cont.ContinueTimeOut);
		cont.skullAni = skull;
		return cont;
	}

	static void ScoreDisplay(Transform r)
	{
		GameObject go = Make.Ui("ScoreDisplay", r);
		ScoreDisplayManager display = go.Add<ScoreDisplayManager>();

		GameObject cup = Make.Ui("GUI_cupScores", go.transform);
		GUI_cupScores cupScores = cup.Add<GUI_cupScores>();
		cupScores.title = Make.Text("Title", cup.transform);
		// Eight score texts, Score0 to Score7. The array size and the loop bound are both 8 and
		// must change together.
		cupScores.scores = new TextMeshProUGUI[8];
		for (int i = 0; i < 8; i++)
		{
			cupScores.scores[i] = Make.Text("Score" + i, cup.transform);
			cupScores.scores[i].gameObject.Add<UGUI_ImageColorFlickr>();
		}
		display.cupScores = cupScores;

		GameObject team = Make.Ui("GUI_TeamScores", go.transform);
		GUI_TeamScores teamScores = team.Add<GUI_TeamScores>();
		// The left and right texts sit under a shared Scores object, which GUI_TeamScores also
		// holds. The title and description are direct children of the team object.
		teamScores.scores = Make.Ui("Scores", team.transform);
		teamScores.left = Make.Text("Left", teamScores.scores.transform);
		teamScores.right = Make.Text("Right", teamScores.scores.transform);
		teamScores.title = Make.Text("Title", team.transform);
		teamScores.description = Make.Text("Description", team.transform);
		display.teamScores = teamScores;
	}

	static void EndMessages(Transform r)
	{
		GameObject go = Make.Ui("EndMessages", r);
		GuiMultiplayerEndMessages end = go.Add<GuiMultiplayerEndMessages>();
		end.panel = Make.Ui("Panel", go.transform);
		Tween(end.panel);
		end.title = Make.Text("Title", end.panel.transform);
		end.description = Make.Text("Description", end.panel.transform);
	}

	/// <summary>The mode menu: one preview scene per Persistence.ScoreType, the headline texts and the start-screen parts it hides.</summary>
	static void ModeMenu(Transform r, GameObject start)
	{
		GameObject go = Make.Ui("ModeMenuManager", r);
		GUIModeMenuManager menu = go.Add<GUIModeMenuManager>();
		// The menu panel starts hidden and holds the texts, ribbon and panels. The two headlines
		// are its siblings under ModeMenuManager.
		menu.modeMenu = Ui("ModeMenu", go.transform, false);
		menu.gameGroup = new[] { start };
		menu.teamModeType = Make.Text("TeamModeType", menu.modeMenu.transform);
		menu.teamRibbon = Make.Ui("TeamRibbon", menu.modeMenu.transform).Add<Image>();
		menu.descriptionLong = Make.Text("DescriptionLong", menu.modeMenu.transform);
		menu.descPanel = Make.Ui("DescPanel", menu.modeMenu.transform);
		Tween(menu.descPanel);
		menu.revengeHint = Make.Ui("RevengeHint", menu.modeMenu.transform);
		Tween(menu.revengeHint);
		menu.modeHeadline = Headline("ModeHeadline", go.transform);
		menu.modeHeadlineUnderlay = Headline("ModeHeadlineUnderlay", go.transform);

		// ModeScenes is a plain object, not a UI one, and is made inactive right after its tween
		// is added.
		GameObject scenes = Make.Obj("ModeScenes", go.transform);
		menu.sceneRootAni = Tween(scenes);
		scenes.SetActive(false);
		// One scene per ScoreType member. The name casts the index back to the enum, so with
		// values counting up from 0 it reads ModeScene_ followed by the member name; an index that
		// has no member gives its number instead.
		menu.modeScenes = new GameObject[Enum.GetValues(typeof(Persistence.ScoreType)).Length];
		for (int i = 0; i < menu.modeScenes.Length; i++)
			menu.modeScenes[i] = Make.Obj("ModeScene_" + (Persistence.ScoreType)i, scenes.transform);
	}

	static TextMeshPro Headline(string name, Transform parent)
	{
		// Uses the world-space TextMeshPro component on a plain object, not the canvas
		// TextMeshProUGUI used elsewhere, and hides the headline once its tween is added.
		GameObject go = Make.Obj(name, parent);
		TextMeshPro t = go.Add<TextMeshPro>();
		Tween(go);
		go.SetActive(false);
		return t;
	}

	static void LevelUp(Transform r)
	{
		GameObject go = Make.Ui("LevelUpSequence", r);
		go.Add<NewUpdateTimer>();
		GUILevelUpSequence seq = go.Add<GUILevelUpSequence>();
		Transform t = go.transform;
		seq.bottomNavBar = Make.Ui("BottomNavBar", t);
		seq.levelUpPanel = Make.Ui("LevelUpPanel", t);
		seq.xpUpPanel = Make.Ui("XPUpPanel", t);
		// Most parts of the sequence go under LevelUpPanel, while the bottom nav bar and the XP-up
		// panel are siblings of that panel.
		Transform panel = seq.levelUpPanel.transform;
		seq.typeAni = Make.Ui("TypeAni", panel);
		Tween(seq.typeAni);
		seq.missionAttachAni = Make.Ui("MissionAttachAni", panel);
		Tween(seq.missionAttachAni);
		seq.levelUpArrow = Make.Ui("LevelUpArrow", panel);
		seq.skipButton = Make.Ui("SkipButton", panel, typeof(Image), typeof(Button), typeof(GUIButtonSkipLevelUpSequence));
		seq.tm = Make.Text("Level", panel);
		// The cast needs Make.Ui to return an object with a RectTransform; otherwise it throws
		// InvalidCastException.
		seq.gaugeBar = (RectTransform)Make.Ui("GaugeBar", panel, typeof(Image)).transform;
		seq.numbers = Make.Text("Numbers", panel);
		// The current and next type texts are children of TypeAni, which got its tween above.
		seq.typeCurrent = Make.Text("TypeCurrent", seq.typeAni.transform);
		seq.typeNext = Make.Text("TypeNext", seq.typeAni.transform);
	}

	static void Incident(Transform r)
	{
		GameObject go = Make.Ui("IncidentPanel", r);
		GUIIncidentPanel incident = go.Add<GUIIncidentPanel>();
		incident.incidentPanel = Make.Ui("Panel", go.transform);
		Tween(incident.incidentPanel);
		incident.title = Make.Text("Title", incident.incidentPanel.transform);
		incident.subline = Make.Text("Subline", incident.incidentPanel.transform);
		// Only the inner panel starts hidden; IncidentPanel itself stays active.
		incident.incidentPanel.SetActive(false);
	}

	/// <summary>The mission list and the anchors GUIMissionPanelPositionHelper moves it between.</summary>
	static void MissionList(Transform r, MissionManager missions)
	{
		// The list is built first so that its RectTransform can be given to the helper together
		// with the three anchor rects.
		GameObject list = Missions(r, missions);
		GameObject go = Make.Ui("MissionAnchors", r);
		GUIMissionPanelPositionHelper helper = go.Add<GUIMissionPanelPositionHelper>();
		helper.portraitHelper = (RectTransform)Make.Ui("Portrait", go.transform).transform;
		helper.landscapeHelper = (RectTransform)Make.Ui("Landscape", go.transform).transform;
		helper.listHelper = (RectTransform)Make.Ui("List", go.transform).transform;
		// The anchors are siblings of the list under the game GUI root, not its children.
		helper.rectTrans = (RectTransform)list.transform;
	}

	/// <summary>The mission list: four slots, each a MissionBase with its MissionPanel (MissionManager.missionList).</summary>
	static GameObject Missions(Transform r, MissionManager missions)
	{
		GameObject go = Make.Ui("Missions", r);
		GUIMissionPanel list = go.Add<GUIMissionPanel>();
		list.menuButton = Make.Ui("MenuButton", go.transform, typeof(Image), typeof(Button), typeof(GUIMissionMenuButtonInGame));
		list.ribbon = Make.Ui("Ribbon", go.transform);
		list.panelAniRoot = Tween(go);
		// Any missionList already on the MissionManager is replaced by a new array of four. The
		// array size and the loop bound must match.
		missions.missionList = new MissionBase[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = Make.Ui("Mission" + i, go.transform);
			MissionPanel panel = slot.Add<MissionPanel>();
			panel.panelRoot = slot.transform;
			panel.contentRoot = Make.Ui("Content", slot.transform);
			panel.description = Make.Text("Description", panel.contentRoot.transform);
			panel.progressText = Make.Text("Progress", panel.contentRoot.transform);
			panel.completeMark = Make.Ui("Complete", panel.contentRoot.transform);
			// The skip button gets its Image from Make.Ui, then the skip component and a Button.
			// skip.root points back at the whole slot.
			panel.skipButton = Make.Ui("SkipButton", panel.contentRoot.transform, typeof(Image));
			GUIButtonSkipMissionVideoAd skip = panel.skipButton.Add<GUIButtonSkipMissionVideoAd>();
			skip.root = slot;
			skip.videoAdButton = panel.skipButton.Add<Button>();
			skip.videoAdButton.onClick.AddListener(skip.WatchAdVideo);
			// The locked root and its text are siblings of Content under the slot.
			panel.lockedRoot = Make.Ui("Locked", slot.transform);
			panel.lockedText = Make.Text("LockedText", panel.lockedRoot.transform);
			// MissionBase shares the slot object with its MissionPanel and is stored at the slot's
			// index, so missionList[2] is slot Mission2.
			MissionBase mission = slot.Add<MissionBase>();
			mission.panel = panel;
			missions.missionList[i] = mission;
		}
		return go;
	}

	/// <summary>The speech bubbles over the players: tips and tutorials, and the last words.</summary>
	static void Bubbles(Transform c)
	{
		GameObject go = Make.Ui("BUBBLES", c);
		// Both bubble managers live on the BUBBLES object, each with its own bubble and text
		// child. SpeechBubbleClick gets a reference back to the tips manager.
		InGameBubbleManager tips = go.Add<InGameBubbleManager>();
		tips.bubble = Make.Ui("Bubble", go.transform, typeof(Image));
		tips.bubble.Add<SpeechBubbleClick>().bubbleManager = tips;
		tips.bubbleText = Make.Text("Text", tips.bubble.transform);
		LastWordsBubble last = go.Add<LastWordsBubble>();
		last.bubble = Make.Ui("LastWords", go.transform, typeof(Image));
		last.bubbleText = Make.Text("Text", last.bubble.transform);
	}

	/// <summary>The overlay window: background, container and one panel per GuiOverlayWindowManager.Panel, in that order.</summary>
	static GameObject Overlay(Transform c)
	{
		GameObject go = Make.Ui("OVERLAY", c);
		go.Add<NewUpdateTimer>();
		GuiOverlayWindowManager overlay = go.Add<GuiOverlayWindowManager>();
		overlay.panelBackground = Make.Ui("Background", go.transform, typeof(Image));
		overlay.panelContainer = Make.Ui("Container", go.transform);
		// PanelOnly and the close button sit in Container, next to the panels created below.
		overlay.panelOnly = Make.Ui("PanelOnly", overlay.panelContainer.transform);
		overlay.closeButton = Make.Ui("CloseButton", overlay.panelContainer.transform, typeof(Image), typeof(Button));
		// The order of this list must follow the numbering of GuiOverlayWindowManager.Panel,
		// because each panel is named after (Panel)i and stored at index i. The score-share window
		// appears twice, at 1 and 2, and the character-unlocked window appears at 3 and 9.
		Type[] panelTypes = {
			typeof(GUIOverlayWindowPresentNotification), typeof(GUIOverlayWindowScoreShare), typeof(GUIOverlayWindowScoreShare),
			typeof(GUIOverlayCharacterUnlocked), typeof(GUIOverlayBuySet), typeof(GUIOverlayWindowGeneric), typeof(GUIOverlayWindowPowerupTip),
			typeof(GUIOverlayWindowEveryplay), typeof(GUIMultiplayerUnlocked), typeof(GUIOverlayCharacterUnlocked), typeof(GUIOverlayClassUnlocked),
			typeof(GUIOverlayCharacterAvailable), typeof(GUIOverlayPowerupSelect), typeof(GUIOverlayWindowManualScoreShare),
			typeof(GUIOverlayWindowPachinkoCoinsShare) };
		overlay.panels = new GameObject[panelTypes.Length];
		for (int i = 0; i < panelTypes.Length; i++)
		{
			// If Panel has fewer members than the list, the name falls back to the index number,
			// as enum ToString does for undefined values.
			GameObject panel = Make.Ui(((GuiOverlayWindowManager.Panel)i).ToString(), overlay.panelContainer.transform);
			Component window = panel.AddComponent(panelTypes[i]);
			// GetField(string) finds only public fields, so a window gets a text child for each of
			// title, msg, warning and pricing that it declares publicly; the rest are skipped. The
			// photo and background images work the same way.
			foreach (string text in new[] { "title", "msg", "warning", "pricing" })
				if (window.GetType().GetField(text) != null)
					Make.Set(window, text, Make.Text(text, panel.transform));
			foreach (string image in new[] { "photo", "background" })
				if (window.GetType().GetField(image) != null)
					Make.Set(window, image, Make.Ui(image, panel.transform).Add<Image>());
			overlay.panels[i] = panel;
		}
		// revealShare must be one of the two score-share indices, 1 or 2, for GetComponent to find
		// the window whose isReveal is set. The other copy is left as added.
		Make.Set(overlay.panels[(int)GuiOverlayWindowManager.Panel.revealShare].GetComponent<GUIOverlayWindowScoreShare>(), "isReveal", true);
		return go;
	}
}
