/*
 * Switches between screens named by GScenes, each shown by the GUIScenes object at the enum's
 * index. TransitionTo records the destination in scenesHistory under filtering rules, then calls
 * ExecuteTransitionTo. ExecuteTransitionTo registers scene objects with TransitionManager under
 * transitionMidIn or transitionEndIn and starts the transition. GlobalBack pops history to return
 * to an earlier screen. Requests made while TransitionManager reports a running transition are
 * dropped.
 */
using System.Collections.Generic;
using UnityEngine;
public class ScenesManager:MonoBehaviour
{
	public enum GScenes
	{
		cardCollection,
		singleReveal,
		doublesSelection,
		noDoublesReveal,
		fullSetReveal,
		gameGui,
		gameCamera,
		game,
		spawnAttach,
		pachinko,
		pachinkoGui,
		options,
		optionsGui,
		none
	}
	public GameObject gameScene;
	public GameObject overlayWindow;
	/// <summary>
	/// Indexed by casting a GScenes value to int, so entries must follow the enum order.
	/// </summary>
	public GameObject[] GUIScenes=new GameObject[0];
	public GameObject GameCamera;
	public static Camera GUICAMERA;
	public static GameObject activeGUI;
	public GameObject ccWaitPanel;
	GScenes lastScene;
	public List<GScenes> scenesHistory=new List<GScenes>();
	public GScenes currentScene;
	public GScenes targetScene;
	/// <summary>
	/// While history is non-empty, scenes in this list are never added, so GlobalBack steps past
	/// them to the screen before.
	/// </summary>
	private List<GScenes> excludeLastSceneList=new List<GScenes>{GScenes.doublesSelection,GScenes.fullSetReveal,GScenes.noDoublesReveal,GScenes.singleReveal,GScenes.pachinko,GScenes.options,GScenes.optionsGui};
	public GScenes sceneNames;
	private float gameTimeScale=1f;
	private static ScenesManager _instance;
	private bool cardCollectionCreated=false;
	GScenes lastStoredScene;
	public static ScenesManager Instance
	{get{if(_instance==null){_instance=FindObjectOfType(typeof(ScenesManager)) as ScenesManager;}return _instance;}}
	void Awake()
	{
		// Expects this component on the GUI camera object.
		GUICAMERA=GetComponent<Camera>();
		ccWaitPanel.SetActive(true);
		ResetGui();
	}
	public void ToCardCollection()
	{
		targetScene=GScenes.cardCollection;
		// Shows the collection wait indicator before transitioning when the collection is not yet
		// built.
		if(!cardCollectionCreated)
		{
			CollectionWaitController.Instance.SetWait(true);
		}
		TransitionTo(GScenes.cardCollection);
	}
	public void ToGame()
	{
		TransitionTo(GScenes.game);
	}
	public void ToSingleReveal()
	{
		TransitionTo(GScenes.singleReveal);
	}
	public void ToDoublesSelection()
	{
		TransitionTo(GScenes.doublesSelection);
	}
	public void ToNoDoublesReveal()
	{
		GUIRevealSceneNoDouble.RevealMode=GUIRevealSceneNoDouble.Mode.noDupe;
		TransitionTo(GScenes.noDoublesReveal);
	}
	public void ToAwardReveal()
	{
		GUIRevealSceneNoDouble.RevealMode=GUIRevealSceneNoDouble.Mode.awarded;
		TransitionTo(GScenes.noDoublesReveal);
	}
	public void ToFullSetReveal()
	{
		TransitionTo(GScenes.fullSetReveal);
	}
	public void ToPachinko()
	{
		PachinkoController.pachinkoMode=true;
		TransitionTo(GScenes.pachinko);
	}
	public void ToPachinkoBuy()
	{
		PachinkoController.pachinkoMode=false;
		TransitionTo(GScenes.pachinko);
	}
	public void ToOptions()
	{
		TransitionTo(GScenes.options);
	}
	public void BackFromPachinko()
	{
		GlobalBack();
	}
	public void GlobalBack()
	{
		// Back is ignored during a transition, and history is left untouched.
		if(TransitionManager.Instance.IsTransitioning()){return;}
		// Needs a non-empty history. Example: history [game, cardCollection] while on
		// cardCollection pops cardCollection, matches the current screen, recurses, and then goes
		// to game.
		GScenes toScene=scenesHistory[scenesHistory.Count-1];
		scenesHistory.RemoveAt(scenesHistory.Count-1);
		if(toScene==currentScene)
		{
			GlobalBack();
		}
		else
		{
			// Calls ExecuteTransitionTo directly, so the back move is not pushed to history.
			ExecuteTransitionTo(toScene);
		}
	}
	public void TransitionTo(GScenes whichScene)
	{
		if(TransitionManager.Instance.IsTransitioning()){return;}
		if(scenesHistory.Count>0)
		{
			// Example: with history [game], going to singleReveal adds nothing because
			// singleReveal is excluded. Going from there to cardCollection adds it, giving [game,
			// cardCollection].
			if(!excludeLastSceneList.Contains(whichScene) && !excludeLastSceneList.Contains(scenesHistory[scenesHistory.Count-1]) && whichScene!=scenesHistory[scenesHistory.Count-1])
			{
				lastStoredScene=whichScene;
				scenesHistory.Add(whichScene);
			}
		}
		else
		{
			scenesHistory.Add(whichScene);
		}
		// The transition runs whether or not history changed.
		ExecuteTransitionTo(whichScene);
	}
	public void ExecuteTransitionTo(GScenes whichScene)
	{
		ExecuteTransitionTo(whichScene,true);
	}
	public void ExecuteTransitionTo(GScenes whichScene,bool InOut)
	{
		// Notifications are scheduled even when the transition check below then drops the request.
		NotificationManager.SchedulePresentNotifications();
		if(TransitionManager.Instance.IsTransitioning()){return;}
		// currentScene still holds the outgoing screen here, so the tweens with id rotate are
		// paused when leaving pachinko.
		if(currentScene==GScenes.pachinko){DG.Tweening.DOTween.Pause("rotate");}
		TransitionManager.Instance.ClearLists();
		switch(whichScene)
		{
		case GScenes.game:
			// Entering the game resets history to just [game], so back navigation never goes past
			// it.
			scenesHistory=new List<GScenes>();
			scenesHistory.Add(whichScene);
			// Registers the spawnAttach, game, gameGui and gameCamera objects under
			// transitionMidIn; gameGui is also registered under transitionEndIn.
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)GScenes.spawnAttach]);
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)GScenes.game]);
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)GScenes.gameGui]);
			TransitionManager.Instance.RegisterTransitionObject("transitionEndIn",GUIScenes[(int)GScenes.gameGui]);
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)GScenes.gameCamera]);
			Persistence.Instance.SetTimeScales(Control.GameTime);
			Control.SetGameGravity();
			FirstLaunchPerformanceChecker.Instance.CheckForRedo();
			break;
		case GScenes.pachinko:
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)GScenes.pachinko]);
			GUIPachinko.SetPachinkoGravity();
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)GScenes.pachinkoGui]);
			break;
		case GScenes.options:
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)GScenes.options]);
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)GScenes.optionsGui]);
			break;
		case GScenes.cardCollection:
			// Registers transitionEndIn before transitionMidIn, the reverse of the default order.
			TransitionManager.Instance.RegisterTransitionObject("transitionEndIn",GUIScenes[(int)whichScene]);
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)whichScene]);
            break;
        default:
			TransitionManager.Instance.RegisterTransitionObject("transitionMidIn",GUIScenes[(int)whichScene]);
			TransitionManager.Instance.RegisterTransitionObject("transitionEndIn",GUIScenes[(int)whichScene]);
			break;
		}
		// Set before the transition starts, so currentScene names the new screen from the start.
		currentScene=whichScene;
		// True runs the full transition and false only the in part. The one-argument overload
		// always passes true.
		if(InOut)
		{
			TransitionManager.Instance.StarManualAddedTransitionFull();
		}
		else
		{
			TransitionManager.Instance.StarManualAddedTransitionIn();
		}
		// Clears the targetScene that ToCardCollection set.
		targetScene=GScenes.none;
	}
	public void ResetGui()
	{
		// InGameBubbleManager may be missing and is checked for null; GuiOverlayWindowManager is
		// used directly.
		if(InGameBubbleManager.Instance!=null)
		{
			InGameBubbleManager.Instance.HideBubble();
		}
		// Enables the overlay window and deactivates every scene object, skipping null slots.
		overlayWindow.SetActive(true);
		GuiOverlayWindowManager.Instance.HidePanels();
		foreach(GameObject go in GUIScenes)
		{
			if(go!=null)
			{
				go.SetActive(false);
			}
		}
	}
	/// <summary>
	/// This method and those below are aliases for the To methods, named by source and target
	/// screen.
	/// </summary>
	public void GameToCollection()
	{
		ToCardCollection();
	}
	public void GameToSingleCardReveal()
	{
		ToSingleReveal();
	}
	public void SingleCardRevealToGame()
	{
		ToGame();
	}
	public void SingleCardRevealToCollection()
	{
		ToCardCollection();
	}
	public void CollectionToGame()
	{
		ToGame();
	}
	public void CollectionToSingleCardReveal()
	{
		ToSingleReveal();
	}
	public void SingleCardRevealToDoublesSelect()
	{
		ToDoublesSelection();
	}
	public void CollectionToDoublesSelect()
	{
		ToDoublesSelection();
	}
	public void DoublesSelectToCollection()
	{
		ToCardCollection();
	}
	public void NoDoublesRevealToCollection()
	{
		ToCardCollection();
	}
	public void DoublesSelectToNoDoublesReveal()
	{
		ToNoDoublesReveal();
	}
	public void NoDoublesRevealToGame()
	{
		ToGame();
	}
	public void CardSetToRevealFullSet()
	{
		ToFullSetReveal();
	}
	public void RevealFullSetToCardSet()
	{
		ToCardCollection();
	}
	public void RevealFullSetToGame()
	{
		ToGame();
	}
	public void GameReady()
	{
		// History is cleared so the TransitionTo below records game as the only entry after the
		// other managers are prepared.
		scenesHistory=new List<GScenes>();
		InGameShotCam.Instance.GameReady();
		TransitionManager.Instance.GameReady();
		MusicManager.Instance.GameReady();
		ScreenOrientationManager.Instance.GameReady();
		StatisticsManager.Instance.GameReady();
		PowerupManager.Instance.GameReady();
		TransitionManager.Instance.SetFader(false);
		TutorialManager.Instance.GameReady();
		TransitionTo(GScenes.game);
		ShadowManager.Instance.SetShadows();
		MissionManager.Instance.ShowMissions();
	}
}
