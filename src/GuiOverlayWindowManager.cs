using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GuiOverlayWindowManager : MonoBehaviour {
	
	//Managing the links to panels which can be shown as overlay
	//Also offer a general callback function, called when a panel is closing
	public GameObject[]		panels;						// Different panels to show - havent used just single panel
	public GameObject		panelBackground;			// The background png
	public GameObject		panelOnly;					// Only the panel (with dynamic background by design)
	public GameObject 		panelContainer;				// The panel and bubble etc (to close when panel is closed)
	public GameObject		closeButton;				// Show or hide this depending on the panel

	public static string genericTitleID;				// The id we are suppose to show	
	public static string genericBodyID;					// The id we are suppose to show

	public static string buttonFunctionToCall;					// Which function to call
	public static GameObject buttonCallbackObject;

	//Callbacks:
	NewUpdateTimer updater;								// The updater which we use when switching with a delay between the panels
	public bool panelActive;							// If a panel is currently active

	private string functionToCall;							// The callback to call when a panel is hidden
	private GameObject callbackObject;						// The object which sent the callback to call - thus sends when hiding overlay
	private Panel panelToShowAfterDelay;
	private static GuiOverlayWindowManager _instance;
	private bool delayedPanel;
	public Panel testPanel = Panel.none;
	
	/// <summary>
	/// Set to -1 in ResetPanels; the delayed showing itself runs through the NewUpdateTimer.
	/// </summary>
	float delay = -1f;
	float timescaleBeforePanel = 1.0f;

	public enum Panel	{
		
		//Panels:
		notifications,							//special notes to the player, like item unlocked, due to promo, sale etc.
		scoreShare,								//sharing a played score with other players
		revealShare,							//like scorehare, but for kill reveals
		characterUnlocked,						//shown when a character is unlocked
		buySet,									//the player can buy new cards in the inapp shop, the player can choose to select a new set of cards to collect
		genericTip,
		cherryTutorial,
		everyplay,
		morePlayers,
		firstCardUnlocked,						//Used when we first unlock a card from a pack. Switch to the right set and show a panel describing the feature
		classAvailable,							//Lets the player know we have more characters
		characterAvailable,						//Lets the player know we have a new hero profile (shown in begining of each round).
		powerUpSelect,							//Allows the player to select the powerup(s) without having to play the previous level again.
		manualScoreShare,						//Allows the player to share thier score manually by pressing a shareScore button
		pachinkoCoinShare,
		none
	}
	
	// Use this for initialization
	void Awake () {

		updater = GetComponent<NewUpdateTimer>();

	}

	public static GuiOverlayWindowManager Instance {
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GuiOverlayWindowManager)) as GuiOverlayWindowManager;
			}
			return _instance;
		}
	}
	
	public void HidePanels(){

		// Panels are reset before the callback runs, so the callback may open a new panel without
		// it being hidden again.
		ResetPanels();

		//and once we hide the panels, we resume recording (a panel the callback opens pauses it again)
		MyEveryplayManager.Instance.PauseRecording(false);

		//reset callbacks before returning the requested one, so the callback may register its own
		GameObject sender = callbackObject;
		string function = functionToCall;
		callbackObject = null;
		functionToCall = string.Empty;

		//If any callback was requested, return it to the sender:
		if(sender != null && function != string.Empty){
			sender.SendMessage(function, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void ResetPanels(){					// Reset all panels
		
		//Hide all panels and disable
		foreach(GameObject panel in panels){
			if(panel != null){
				panel.SetActive(false);
			}
		}
		
		panelActive = false;
		
		//Substrate off
		panelContainer.SetActive(false);
		panelBackground.SetActive(false);
		// Restores the defaults that individual panels may change, so every new panel starts with
		// a close button and panelOnly shown.
		closeButton.SetActive(true);
		panelOnly.SetActive(true);
		
		delay = -1f;				//Disable the delay meter
		
		if(updater == null){
			updater = GetComponent<NewUpdateTimer>();
		}
		updater.ClearUpdater();
	}
	
	void ClearCallbacks(){					// Clear any callbacks
		
	}
	
	public void HidePanelOnly(){
		//Hides the panel only
		panelOnly.SetActive(false);
		
	}
	
	public void SetButtonCallback(GameObject go, string callBack){	//Tell the overlay, that in each panel, the buttons should make a callback to a specific panel - thus passing it as an overlay callback instead of a normal call for each button (handlinging it in the overlayWindowManager)
		// Stored on GUIOverlayWindowGeneric as statics, so it applies to every generic panel until
		// it is set again.
		GUIOverlayWindowGeneric.buttonFunctionGo = go;
		GUIOverlayWindowGeneric.buttonCallFunction = callBack;
	}

	public bool ShowPanel(Panel whichPanel, float dly){
		return ShowPanel(whichPanel, dly, false);
	}

	public bool ShowPanel(Panel whichPanel, float dly, bool doOverride){
		// A panel that is shown or waiting to show blocks new ones unless doOverride is set; an
		// override replaces a pending panel.
		if(panelActive && !doOverride){
			return false;
		}


		if(whichPanel == Panel.none){
    		return false;
		}

		// panelActive is set at once while the panel appears only after dly, so requests made
		// during the wait are already refused.
		panelActive = true;
		delayedPanel = true;
		updater.ClearUpdater();
		
		panelToShowAfterDelay = whichPanel;

		//Show a panel after a period of time
		updater.SetNextFunction("ShowAfterDelay", dly);
		
		return true;
	}
	
	public bool ShowGenericPanel(float dly, string title, string body){
		// Unlike ShowPanel there is no override here; a panel already shown or pending always
		// wins.
		if(panelActive){
			return false;
		}
		
		panelActive = true;
		genericTitleID = title;	
		genericBodyID = body;
		updater.ClearUpdater();
		
		panelToShowAfterDelay = Panel.genericTip;
		delayedPanel = true;
		updater.SetNextFunction("ShowAfterDelay", dly);		
		
		
		return true;
	}
	
	public void ShowAfterDelay(){
		updater.ClearUpdater();
		// Goes through the public ShowPanel, which lets it through because delayedPanel is still
		// true while panelActive is set.
		ShowPanel(panelToShowAfterDelay);
	}

	public void ForceShowPanel(Panel whichPanel){
		// Skips the active and none checks; passing Panel.none indexes past the panels array and
		// throws.
		DoShowPanel(whichPanel);
	}

	void DoShowPanel(Panel whichPanel){
		MyEveryplayManager.Instance.PauseRecording(true);

		// ResetPanels clears panelActive and the timer, so the flag is set again right after.
		ResetPanels();
		panelActive = true;
		
		//Show panel witin the container
		panelContainer.SetActive(true);
		
		//Show the current panel:
		panels[(int)whichPanel].SetActive(true);
		panels[(int)whichPanel].SendMessage("TranslatePanel", SendMessageOptions.DontRequireReceiver);
		
		//Show the background
		panelBackground.SetActive(true);
		
		// From here on a plain ShowPanel call is refused until the panels are hidden.
		delayedPanel = false;
	}

	public bool ShowPanel(Panel whichPanel){

		// While a delayed panel is pending this still goes through, so a direct call can show
		// another panel in its place.
		if(panelActive && !delayedPanel){
			return false;
		}



		if(whichPanel == Panel.none){
			return false;
		}

		DoShowPanel(whichPanel);
		
		return true;
		
	}
	
	public void SetCloseCallback(GameObject go, string callBack){
		callbackObject = go;
		this.functionToCall =  callBack;
	}
}
