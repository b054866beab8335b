/*
 * Base class for the game mode components. Awake keeps scores only when the previous round ended
 * with roundOver, turns on the jump sprite and main spawner, respawns players when none exist,
 * then calls PostAwake for subclass setup. The remaining members are hooks that subclasses
 * override, most of them empty here.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;


public class GameMode : MonoBehaviour {

	[HideInInspector]
	public bool revengeMode = true;
	public bool bombsAllowed = true;
	/// <summary>
	/// Static, so it is shared by all modes; each Awake sets it back to true.
	/// </summary>
	public static bool showLastWordsBubble;
	public float initShellSpawnWait = 1.5f;
	public float minShellWait = 3;
    public float maxShellWait = 3.5f;
    public bool allowCharacterChange = true;
	public int amountWinners;
	
	public string winner;
	public bool teamMode;
	public bool basketball;
	public bool noMissionPanel;
    public bool noMissionPanelLandscape;
	public int scoreTarget;
	public int playersTargets;
	public int[] bestTeamWaves = new int[2];
	public string modeHeadline;
	public string modeDescription;
	public string modeDescriptionLong;

    public bool noRevengeHint;


    public virtual void Awake() {
		showLastWordsBubble = true;

		// Scores carry over between rounds of the same game and are reset otherwise.
		if (Persistence.roundEndStatus != Persistence.StatusType.roundOver) {		
			Control.Instance.ResetScores ();
		}


		GUIGame.Instance.jumpSprite.SetActive (true);
        Control.Instance.mainSpawner.SetActive(true);

		// PostAwake runs last, so subclasses can switch off the spawner that was enabled just
		// above.
		GameModeChange ();
		PostAwake ();


	}

	public virtual void PostAwake () {}
    public virtual void NewHighScore()
    {

    }
	public virtual void StartGame () {}
	public virtual void StartWaves() {}
	public virtual void ContinueTimeoutDone() {}
	public virtual void PhotoTaken() {}
	public virtual void AllPlayersDead ()
    {
		LastWordsBubble.Instance.ShowLastWords (LastWordsBubble.Reason.death);
	
	}
	public virtual void PlayerDied() {}
	public virtual void EndWaveCheck () {}
	/// <summary>
	/// The score target is set first because the description fills its "amount" placeholder with
	/// scoreTarget. All three translation keys end with the current scoreMode name.
	/// </summary>
	public virtual void RefreshModeSettings (){
		SetScoreModeTarget();
		modeHeadline = TranslationManager.GetUITranslation("gameMode_headline_"+Control.Instance.scoreMode.ToString());
		modeDescription = TranslationManager.GetUITranslation("gameMode_desc_"+Control.Instance.scoreMode.ToString(), new Dictionary<string, string>() { { "amount", scoreTarget.ToString() } });
		modeDescriptionLong = TranslationManager.GetUITranslation("gameMode_longDesc_"+Control.Instance.scoreMode.ToString());
		GUIModeMenuManager.Instance.ChangeMode();
	}


	public virtual void Collected (PoolHelper.Prop prop, int plr) {}
	public virtual void SetScoreModeMessage () {}
	public virtual void SetScoreModeTarget () {}
	/// <summary>
	/// Respawns only when the player list is empty.
	/// </summary>
	public virtual void GameModeChange (){
		if (CreatePlayers.Instance.playersList.Count == 0)
			Control.Instance.RespawnPlayers ();
	}

	public virtual void CleanUp () {}
	public virtual void RespawnPlayers () {
		Control.Instance.RespawnPlayers ();
    }
}
