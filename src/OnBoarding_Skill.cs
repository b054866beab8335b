using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// Per-run coaching for the special power: one eligible player is picked, their power uses are
/// counted wave by wave, and the run ends in success or fails at wave 20. Completion is stored in
/// OptionsManager.skillTutorialPlayed, so the tutorial only runs until that flag is set.
/// </summary>
public class OnBoarding_Skill : UnlockModule_Base
{
    private int frameCounter;

    /// <summary>
    /// Stays at 99 until a player is picked, so the "actions left" count can't reach zero before
    /// InitTutorialSteps sets the real goal of 2 to 4.
    /// </summary>
    public static int actionsNeeded = 99;

    private bool skillTutorialActive;

    private int skillActions;

    private int lastSkillActions;

    private bool incidentStarted;

    private bool slowMoBlock;

    public OnBoarding_Skill.STEPS mode;

    private NewUpdateTimer updater;

    /// <summary>
    /// A bubble text is reused across steps, so every path that shows one sets it first.
    /// </summary>
    private int lastTriggerWave = -1;

    private int actionsLeft;

    private string tutText;

    private int shoutIndex;

    private int actionsTriggered;

    private PlayerIdentifier currentPlayer;

    private int lowestPlayerSkill;

    private EnvironmentManager.Type weatherBefore;

    private string[] shouts = new string[3];

    /// <summary>
    /// Once the tutorial is stored as played, the component removes itself before any run logic can
    /// happen.
    /// </summary>
    private void Awake()
    {
        this.updater = base.GetComponent<NewUpdateTimer>();
        if (OptionsManager.skillTutorialPlayed)
        {
            UnityEngine.Object.Destroy(this);
        }
    }

    private void FixedUpdate()
    {
        if (NavigationFunctions.CLEANUP)
        {
            UnityEngine.Object.Destroy(this);
        }
        if (this.skillTutorialActive)
        {
            this.CheckForClassActions();
        }
    }

    /// <summary>
    /// Driven from FixedUpdate while the tutorial is active. Only the none and waitForAction steps
    /// need polling here; the cooldown and final steps move forward in WaveDone.
    /// </summary>
    private void CheckForClassActions()
    {
        switch (this.mode)
        {
            case OnBoarding_Skill.STEPS.none:
                this.InitTutorialSteps();
                break;

            case OnBoarding_Skill.STEPS.waitForAction:
                this.CheckAction();
                break;

          
        }
    }

    /// <summary>
    /// which must be 0, 1 or 2. All three texts are fetched on every call, even though only one is
    /// returned.
    /// </summary>
    private string GetShout(int which)
    {
		string[] list = { 
				TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_chargingA"),
                TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_chargingB"),
				TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_chargingC")
            };
		return list[which];
    }

    /// <summary>
    /// Runs at the end of a wave while in cooldown. actionsLeft = actionsNeeded - actionsTriggered,
    /// so with a goal of 3 and 1 use, actionsLeft is 2.
    /// </summary>
    private void CountdownCooldown()
    {
        if (!this.skillTutorialActive)
        {
            return;
        }
     
        this.actionsLeft = OnBoarding_Skill.actionsNeeded - this.actionsTriggered;
        // With the cooldown finished, the player either succeeds or is briefed for the next use.
        // If the goal is met mid-cooldown, it succeeds straight away.
        if (this.currentPlayer.cooldownWavesLeft <= 0)
        {
            if (this.actionsLeft <= 0)
            {
                Control.obscuredWave = 0;
               
                this.YouMasteredThePower();
            }
            else
            {
                this.NextRound();
            }
        }
        else if (this.actionsLeft <= 0)
        {
            Control.obscuredWave = 0;
            this.YouMasteredThePower();
        }
        else
        {
            // For example, with 3 available, the shout is index 2 when 1 cooldown wave is left.
            // Otherwise the index is waves-left minus 1, clamped at 0. A result above 2 would
            // throw in GetShout.
            if (4 - this.currentPlayer.availableClassDudes == this.currentPlayer.cooldownWavesLeft)
            {
                 this.tutText = this.GetShout(2);
            }
            else
            {
                this.shoutIndex = this.currentPlayer.cooldownWavesLeft - 1;
                if (this.shoutIndex < 0)
                {
                    this.shoutIndex = 0;
                }
                this.tutText = this.GetShout(this.shoutIndex);
            }
            InGameBubbleManager.Instance.ShowPlayerSpecificText(this.currentPlayer, this.tutText);
            InGameBubbleManager.Instance.HideAfter(3f);
        }
    }

    /// <summary>
    /// Success only switches to finalShout here. The tutorial is actually closed on the next
    /// WaveDone, after the second success bubble.
    /// </summary>
    private void YouMasteredThePower()
    {
        this.mode = OnBoarding_Skill.STEPS.finalShout;
        this.tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_successA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(this.currentPlayer, this.tutText);
        InGameBubbleManager.Instance.HideAfter(3f);
		AnalyticsManager.Instance.UnlockAchievement("achievement_powerTraining_completed");
        Spawner.Instance.gameObject.SendMessage("StartSlowCoinForceSpawn", SendMessageOptions.DontRequireReceiver);
    }

    private void NextRound()
    {
        // The text with 1 left and the text for any other count come from different translation
        // keys. A negative count is clamped to 0 before it is shown and reported.
        if (this.actionsLeft == 1)
        {
            AnalyticsManager.Instance.MidPowerTutorial(this.actionsLeft);
            this.tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_briefingB", new Dictionary<string, string> { { "actionsLeft", this.actionsLeft.ToString() } });
        }
        else
        {
            if (this.actionsLeft < 0)
            {
                this.actionsLeft = 0;
            }
            AnalyticsManager.Instance.MidPowerTutorial(this.actionsLeft);
            this.tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_briefingC", new Dictionary<string, string> { { "actionsLeft", this.actionsLeft.ToString() } });
        }
        InGameBubbleManager.Instance.ShowPlayerSpecificText(this.currentPlayer, this.tutText);
        this.mode = OnBoarding_Skill.STEPS.waitForAction;
    }

    private void ResetSlowmo()
    {
        Control.Instance.ChangeTimeScale(1f);
    }

    /// <summary>
    /// One use is counted whenever this player's per-run action counter changes, no matter by how
    /// much, so several uses within one poll count as one.
    /// </summary>
    private void CheckAction()
    {
        if (this.mode != OnBoarding_Skill.STEPS.waitForAction)
        {
            return;
        }
        this.skillActions = StatisticsManager.perRunPerPlayerClassActions[this.currentPlayer.myPlayerNum];
        if (this.skillActions != this.lastSkillActions)
        {
            this.actionsTriggered++;
            this.lastSkillActions = this.skillActions;
            this.mode = OnBoarding_Skill.STEPS.cooldown;
            // Slow motion at 0.1x runs at most once per wave. The block is cleared in WaveDone,
            // and ResetSlowmo goes back to 1x 3 s later through the updater.
            if (!this.slowMoBlock)
            {
                this.slowMoBlock = true;
                Control.Instance.ChangeTimeScale(0.1f);
                this.updater.SetNextFunction("ResetSlowmo", 3f);
            }
            this.tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_powerUsed");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(this.currentPlayer, this.tutText);
        }
    }

    /// <summary>
    /// Picks the allowed player with the fewest availableClassDudes. On a tie, the earlier one in
    /// the list wins. Returns null when no player is allowed.
    /// </summary>
    private PlayerIdentifier ReturnSkillPlayer()
    {
        this.lowestPlayerSkill = 99;
        this.currentPlayer = null;
        for (int i = 0; i < CreatePlayers.Instance.playersList.Count; i++)
        {
            if (this.IsPlayerAllowed(CreatePlayers.Instance.playersList[i]) && CreatePlayers.Instance.playersList[i].availableClassDudes < this.lowestPlayerSkill)
            {
                this.currentPlayer = CreatePlayers.Instance.playersList[i];
                this.lowestPlayerSkill = CreatePlayers.Instance.playersList[i].availableClassDudes;
            }
        }

        return this.currentPlayer;
    }

    /// <summary>
    /// Only players with a cooldown skill qualify, and a fixed set of class ids is left out.
    /// </summary>
    private bool IsPlayerAllowed(PlayerIdentifier pid)
    {
        if (!pid.myClassSet.coolDownSkill)
        {
            return false;
        }
        if (pid.myClassSet.classId == (int)MaterialProvider.AVATARGROUPS.COINDOUBLER)
        {
            return false;
        }
        if (pid.myClassSet.classId == (int)MaterialProvider.AVATARGROUPS.FAITH)
        {
            return false;
        }
        if (pid.myClassSet.classId == (int)MaterialProvider.AVATARGROUPS.ALIENS)
        {
            return false;
        }
        if (pid.myClassSet.classId == (int)MaterialProvider.AVATARGROUPS.ARMY)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs every FixedUpdate while the mode is none. If a player is found, the goal is set from
    /// their availableClassDudes (≤2→2, 3→3, ≥4→4). If none is found, the tutorial is switched off
    /// and the weather put back.
    /// </summary>
    private void InitTutorialSteps()
    {
        this.currentPlayer = this.ReturnSkillPlayer();
        OnBoarding_Skill.actionsNeeded = 99;
        if (this.currentPlayer != null)
        {
            // Guards against showing the briefing a second time.
            if (this.incidentStarted)
            {
                return;
            }
            this.incidentStarted = true;
            this.mode = OnBoarding_Skill.STEPS.waitForAction;
            InGameBubbleManager.Instance.ClearTimer();
            this.tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_briefingA");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(this.currentPlayer, this.tutText);
            if (this.currentPlayer.availableClassDudes <= 2)
            {
                OnBoarding_Skill.actionsNeeded = 2;
            }
            if (this.currentPlayer.availableClassDudes == 3)
            {
                OnBoarding_Skill.actionsNeeded = 3;
            }
            if (this.currentPlayer.availableClassDudes >= 4)
            {
                OnBoarding_Skill.actionsNeeded = 4;
            }
            return;
        }
        this.skillTutorialActive = false;
        Control.tutorialRun = false;
        EnvironmentManager.Instance.ChangeWeatherTo(this.weatherBefore);
    }

    /// <summary>
    /// Saves the current weather before switching to the tutorial look, so the later restore can
    /// put it back.
    /// </summary>
    private void ActivateSkillTutorial()
    {
        AnalyticsManager.Instance.StartPowerTutorial();
        GuiWaveAnnounce.blockWaveAnnounce = true;
        OptionsManager.tipsEnabled = true;
        this.skillTutorialActive = true;
        Control.tutorialRun = true;
        Control.Instance.SetWaveAnnounce(false);
        this.weatherBefore = EnvironmentManager.Instance.currentEnvironment;

        EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.tutorial);
    }

    /// <summary>
    /// Resets the wave counters and stores the played flag, so later runs destroy this component in
    /// Awake.
    /// </summary>
    private void SkillTutorialDone()
    {
        AnalyticsManager.Instance.EndPowerTutorial();
        Control.obscuredWave = 0;
        Control.Instance.wavesBeaten = Control.obscuredWave;
        Control.tutorialRun = false;
        GuiWaveAnnounce.blockWaveAnnounce = false;
        Control.Instance.SetWaveAnnounce(true);
        this.skillTutorialActive = false;
        OptionsManager.skillTutorialPlayed = true;
        EnvironmentManager.Instance.ChangeWeatherTo(this.weatherBefore);
        UnityEngine.Object.Destroy(this);
    }

    /// <summary>
    /// The per-wave step. The counter baseline is reset here so that actions from the wave just
    /// finished aren't counted twice. finalShout is handled before cooldown so that success closes
    /// the run first.
    /// </summary>
    public override void WaveDone()
    {
        if (!this.skillTutorialActive)
        {
            return;
        }
        if (OptionsManager.skillTutorialPlayed)
        {
            UnityEngine.Object.Destroy(this);
        }
        GuiWaveAnnounce.blockWaveAnnounce = false;
        this.slowMoBlock = false;
        this.skillActions = StatisticsManager.perRunPerPlayerClassActions[this.currentPlayer.myPlayerNum];
        this.lastSkillActions = this.skillActions;
        if (this.mode == OnBoarding_Skill.STEPS.finalShout)
        {
            this.tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_successB");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(this.currentPlayer, this.tutText);
            InGameBubbleManager.Instance.HideAfter(3f);
            this.mode = OnBoarding_Skill.STEPS.done;
            Spawner.Instance.gameObject.SendMessage("StartSlowCoinForceSpawn", SendMessageOptions.DontRequireReceiver);
            this.SkillTutorialDone();
        }
        if (this.mode == OnBoarding_Skill.STEPS.cooldown)
        {
            this.CountdownCooldown();
        }
        // Failure at wave 20 is only checked while the tutorial is still running.
        if (this.mode == OnBoarding_Skill.STEPS.finalShout || this.mode == OnBoarding_Skill.STEPS.done || this.mode == OnBoarding_Skill.STEPS.failed)
        {
            return;
        }
        if (Control.wave >= 20)
        {
            this.YouFailedTraining();
        }
    }

    private void YouFailedTraining()
    {
        this.mode = OnBoarding_Skill.STEPS.failed;
        this.tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_failedA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(this.currentPlayer, this.tutText);
        InGameBubbleManager.Instance.HideAfter(3f);
        AnalyticsManager.Instance.FailedPowerTutorial();
        this.SkillTutorialDone();
    }

    /// <summary>
    /// Only casual runs without jump pads or an active power-up qualify. All per-run state is reset
    /// before checking whether any player is allowed.
    /// </summary>
    public override void GameStarted()
    {
        if (Persistence.JUMPPADS)
        {
            return;
        }
        if (PowerupManager.CURRENTPOWERUP != PowerupManager.PowerUpType.none)
        {
            return;
        }
        if (Persistence.Instance.scoreMode != Persistence.ScoreType.highscoreRun)
        {
            return;
        }
        this.actionsTriggered = 0;
        this.actionsLeft = 0;
        this.incidentStarted = false;
        this.skillActions = 0;
        this.lastSkillActions = 0;
        this.frameCounter = 0;
        this.skillTutorialActive = false;
        this.mode = OnBoarding_Skill.STEPS.none;
        bool anyPlayerAllowed = false;
            for (int j = 0; j < CreatePlayers.Instance.playersList.Count; j++)
            {
                if (this.IsPlayerAllowed(CreatePlayers.Instance.playersList[j]))
                {
                    anyPlayerAllowed = true;
                }
            }
        if (anyPlayerAllowed)
        {
            this.ActivateSkillTutorial();
        }
        else
        {
            UnityEngine.Object.Destroy(this);
        }
    }

    public enum STEPS
    {
        none,
        init,
        waitForAction,
        cooldown,
        again,
        done,
        finalShout,
        failed
    }
}
