/*
 * Holds debug toggles as static flags that other classes read, and flips them from public Toggle
 * methods or keyboard shortcuts. Update does nothing unless Persistence.DEBUGON is set. When it
 * is, Update appends each frame's typed characters to userString, and once that text contains
 * "g0d" it flips CHEATERCONTROL and clears the buffer. While CHEATERCONTROL is on, CheckForCheats
 * maps single keys to toggles. Some toggles save their state through PlayerPrefsX or broadcast a
 * message down the Persistence.SPAWNATTACH hierarchy, and Start resets the session-only flags and
 * sets up touch mode.
 */
using UnityEngine;

public class CHEATER : MonoBehaviour {
	/// <summary>
	/// Culling mask given to the GUI camera when ToggleGui shows the GUI again.
	/// </summary>
	public LayerMask showGui;
	/// <summary>
	/// Culling mask given to the GUI camera when ToggleGui hides the GUI.
	/// </summary>
	public LayerMask hideGui;
	
	/// <summary>
	/// Collects typed characters across frames and is cleared only when the unlock phrase matches.
	/// </summary>
	public string userString = string.Empty;



	private bool keyDown = false;
	
	private bool music = true;

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool GODMODE;

	/// <summary>
	/// Holds the touch-input choice; Start and ToggleForceTouch copy it into Control.TOUCHDEVICE.
	/// </summary>
	public static bool FORCETOUCH;

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool PADVELOCITY;
	
	public static bool DIRINDICATORS;
	
	public static bool INVERTED;
	
	public static bool HIDEGUI;
	
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool SLOWMO;

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool CARDUNLOCK;

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool USECONTINUE;

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredBool IAPOVERRIDE;

	public static bool SPECIALGODMODE;
	
	private Camera guiCam;

	/// <summary>
	/// Gates the single-key shortcuts; it starts false and only the typed phrase in Update flips
	/// it.
	/// </summary>
	private bool CHEATERCONTROL;
	
	static private CHEATER _instance;
	/// <summary>
	/// Finds the scene's CHEATER on first access and caches it; the result is null if none exists.
	/// </summary>
	static public CHEATER Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(CHEATER)) as CHEATER;
			}
			return _instance;
		}
	}
	
	void Start () 
		{
		IAPOVERRIDE = false;
		DIRINDICATORS = true;
		guiCam = GameObject.Find("NewGUI").GetComponent<Camera>();
		SLOWMO = false;
		HIDEGUI = false;
		CARDUNLOCK = false;

		// While originalTouchRead is false, the device's own touch setting is captured into
		// FORCETOUCH; once it is true, the stored choice is pushed back into Control instead.
		if (!Persistence.Instance.originalTouchRead) {
			Persistence.Instance.originalTouchRead = true;
			FORCETOUCH = Persistence.TOUCHDEVICE;
		} else {
			Control.TOUCHDEVICE = FORCETOUCH;
		}
		}
	
	public void ToggleSpecialGodMode ()
	{
		if (CHEATER.SPECIALGODMODE) {
			CHEATER.SPECIALGODMODE = false;
		} else {
			CHEATER.SPECIALGODMODE = true;
		}
		
		// Saved so the choice is kept across sessions; DontRequireReceiver keeps the broadcast
		// from raising an error when no object handles it.
		PlayerPrefsX.SetBool ("SPECIALGODMODE", CHEATER.SPECIALGODMODE); 
		
		Persistence.SPAWNATTACH.BroadcastMessage("SetMakeMeSpecial", SendMessageOptions.DontRequireReceiver);
	}
	
	public void ToggleIAPOverride ()
	{
		IAPOVERRIDE = (IAPOVERRIDE == false);
	}

	public void ToggleCardUnlock ()
	{
		CARDUNLOCK = (CARDUNLOCK == false);

		// Each receiver of SetRaycastTarget gets the new unlock state as its argument.
		bool rt = CARDUNLOCK;
		if (GuiCardCollection.Instance != null) {
			GuiCardCollection.Instance.BroadcastMessage ("SetRaycastTarget", rt, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void CheckForCheats ()
	{		
		// Shortcut keys do nothing unless Persistence.DEBUGON is set.
		if (!Persistence.DEBUGON) return;
		
		if (Input.GetKeyDown(KeyCode.P)) { 
			ToggleSlowMo();
		}
		if (Input.GetKeyDown(KeyCode.G)) { 
			ToggleGui();
		}	
		if (Input.GetKeyDown(KeyCode.LeftShift)) { 
			ToggleGodMode();
		}	
		if (Input.GetKeyDown(KeyCode.D)) { 
			ToggleTrollDirIndicators();
		}			
		if (Input.GetKeyDown(KeyCode.M)) { 
			MusicManager.Instance.ToggleMusic();
		}			
		if (Input.GetKeyDown(KeyCode.A)) { 
			ToggleAutopilot();
		}	
	}


	public void DebugUnlockAllWaves() {
		// Overwrites the highest wave score in memory with 99; nothing is saved here.
		StatisticsManager.statsObject.highestWaveScore = 99;
	}
		
	public void SetJumpPads() {
		// Jump pads drive two flags together: pads on sets PADVELOCITY and INVERTED true, and pads
		// off clears both.
		if (Persistence.JUMPPADS) {
			PADVELOCITY = true;
			INVERTED = true;
		} else {
			PADVELOCITY = false;
			INVERTED = false;
		}
	}	

	public void ToggleUseContinue (){
		if (OptionsManager.useContinue) {
			OptionsManager.useContinue = false;
		} else {
			OptionsManager.useContinue = true;
		}
	}

	public void ToggleShowXPSequence (){
		if (OptionsManager.showXPSequence) {
			OptionsManager.showXPSequence = false;
		} else {
			OptionsManager.showXPSequence = true;
		}
	}

	public void ToggleJumpPads ()
	{
		if (Persistence.JUMPPADS) {
			Persistence.JUMPPADS = false;
		} else {
			Persistence.JUMPPADS = true;
		}
		
		// The setting is saved before SetJumpPads so the derived flags follow the stored value.
		PlayerPrefsX.SetBool("JUMPPADS", Persistence.JUMPPADS);
		
		SetJumpPads();
	}

	public void ToggleForceTouch ()
	{
		if (FORCETOUCH) {
			FORCETOUCH = false;
			Control.TOUCHDEVICE = false;
		} else {
			FORCETOUCH = true;
			Control.TOUCHDEVICE = true;
		}

		// After the reload, Start copies FORCETOUCH back into Control.TOUCHDEVICE if
		// originalTouchRead is still true.
		NavigationFunctions.Instance.ReloadGame();
	}
	
	public void ToggleSlowMo () {
		if (SLOWMO) {
			SLOWMO = false;
			// 1.0 restores normal speed, and the slow branch passes 0.1 to ChangeTimeScale.
			Control.Instance.ChangeTimeScale(1.0f);
		} else {
			SLOWMO = true;
			Control.Instance.ChangeTimeScale(0.1f);
		}
	}
	
	public void ToggleGui ()
	{
		if (HIDEGUI) {
			HIDEGUI = false;
			// Swapping the culling mask hides or shows GUI layers without disabling the camera.
			guiCam.cullingMask = showGui;
		} else {
			HIDEGUI = true;
			guiCam.cullingMask = hideGui;
		}
	}
	
	public void ToggleTrollDirIndicators ()
	{
		if (DIRINDICATORS) {
			DIRINDICATORS = false;
			// The flag changes before the broadcast, so receivers of SetTrollIndicators can read
			// the new value.
			Persistence.SPAWNATTACH.BroadcastMessage("SetTrollIndicators", SendMessageOptions.DontRequireReceiver);
		} else {
			DIRINDICATORS = true;
			Persistence.SPAWNATTACH.BroadcastMessage("SetTrollIndicators", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ToggleAutopilot ()
	{
		if (Persistence.AUTOPILOT) {
			Persistence.AUTOPILOT = false;
			// The on-screen notice is skipped when no GUIMessenger exists, but the broadcast still
			// happens.
			if (GUIMessenger.Instance != null) GUIMessenger.Instance.ShowMessage("BOTS OFF", 1f);
			Persistence.SPAWNATTACH.BroadcastMessage("SetAutopilot", SendMessageOptions.DontRequireReceiver);
		} else {
			Persistence.AUTOPILOT = true;
			if (GUIMessenger.Instance != null) GUIMessenger.Instance.ShowMessage("BOTS ON", 1f);
			Persistence.SPAWNATTACH.BroadcastMessage("SetAutopilot", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void ToggleGodMode ()
	{
		if (!GODMODE) {
			GUIMessenger.Instance.ShowMessage("YOU ARE A GOD", 1.0f);
			GODMODE = true;
		} else {
			GUIMessenger.Instance.ShowMessage("YOU ARE MORTAL", 1.0f);
			GODMODE = false;
		}
	}
	
	public void DeletePrefs ()
	{
		// Deletes every PlayerPrefs key, including those written by CoinBank and the toggles here,
		// then quits the application.
		PlayerPrefs.DeleteAll();
		Application.Quit();
	}
		
	public void ToggleInverted ()
	{
		if (INVERTED) {
			GUIMessenger.Instance.ShowMessage("PRESS JUMPS", 1.0f);
			INVERTED = false;
		} else {
			GUIMessenger.Instance.ShowMessage("RELEASE JUMPS", 1.0f);
			INVERTED = true;
		}		
	}
	
	public void TogglePadVelocity ()
	{
		if (PADVELOCITY) {
			GUIMessenger.Instance.ShowMessage("REGULAR VELOCITY", 1.0f);
			PADVELOCITY = false;
		} else {
			GUIMessenger.Instance.ShowMessage("JUMP PAD VELOCITY", 1.0f);
			PADVELOCITY = true;
		}
	}
	
	public void SkipWaves()
	{
		// Moves five waves ahead, then shows the resulting wave number from Control.obscuredWave.
		Control.Instance.AddWaves (5);	
		GUIMessenger.Instance.ShowMessage("SKIP TO WAVE "+Control.obscuredWave, 1.0f);
	}	
	
	void Update () 
	{		
		if (!Persistence.DEBUGON) return;
		
		// CheckForCheats runs before the phrase check, so shortcuts start working on the frame
		// after the phrase is typed.
		if (CHEATERCONTROL) CheckForCheats();
		// The "xxx" prefix makes the length exceed 3 only when this frame produced input, and
		// Substring(3) recovers just the new characters. For example, typing "g" gives "xxxg", of
		// length 4, which adds "g".
		string c = "xxx" + Input.inputString;
		if(c.Length > 3)
		{
			string a = c.Substring(3);
			userString += a;
		}
		keyDown = true;
		// Typing g, 0 and d over several frames builds "g0d" and flips the control flag. The
		// buffer is then cleared so the same phrase does not fire again on the next frame.
		if(userString.Contains("g0d"))
		{
			if (CHEATERCONTROL) {
				GUIMessenger.Instance.ShowMessage("CHEATS ARE OFF", 1.0f);
				CHEATERCONTROL = false;
			} else {
				GUIMessenger.Instance.ShowMessage("CHEATS ARE ON", 1.0f);
				CHEATERCONTROL = true;
			}
			userString = string.Empty;
		}
	}
	
}
