/*
 * Runs a one-time in-run tutorial that teaches one player to use their class's cooldown skill.
 * GameStarted decides whether the tutorial applies and switches weather and wave announcements.
 * FixedUpdate then drives a STEPS state machine that picks the player, sets a target number of
 * skill uses and watches that player's action counter. WaveDone advances the cooldown, success and
 * failure steps at the end of each wave, and SkillTutorialDone restores the saved weather and
 * settings, marks the tutorial as played and destroys the component. Paths that find the tutorial
 * already played, or no eligible player, remove the component.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class OnBoarding_Skill : UnlockModule_Base
{
    private int frameCounter;

    /// <summary>
    /// Static and reset to 99 in InitTutorialSteps; the chosen player's count then overrides it, so
    /// it stays 99 only when no player qualifies.
    /// </summary>
    public static int actionsNeeded = 99;

    private bool skillTutorialActive;

    private int skillActions;

    private int lastSkillActions;

    private bool incidentStarted;

    private bool slowMoBlock;

    public STEPS mode;

    private NewUpdateTimer updater;

    private int lastTriggerWave = -1;

    private int actionsLeft;

    private string tutText;

    private int shoutIndex;

    private int actionsTriggered;

    private PlayerIdentifier currentPlayer;

    private int lowestPlayerSkill;

    private EnvironmentManager.Type weatherBefore;

    private string[] shouts = new string[3];

    private void Awake()
    {
        updater = GetComponent<NewUpdateTimer>();
        // The saved flag means the tutorial has already been completed once, so the component
        // removes itself.
        if (OptionsManager.skillTutorialPlayed)
        {
            Destroy(this);
        }
    }

    private void FixedUpdate()
    {
        // Destroy takes effect after the current frame, so the check below still runs once.
        if (NavigationFunctions.CLEANUP)
        {
            Destroy(this);
        }
        if (skillTutorialActive)
        {
            CheckForClassActions();
        }
    }

    private void CheckForClassActions()
    {
        // Only none and waitForAction are handled per tick; cooldown, finalShout, done and failed
        // are advanced from WaveDone.
        switch (mode)
        {
            case STEPS.none:
                InitTutorialSteps();
                break;

            case STEPS.waitForAction:
                CheckAction();
                break;

          
        }
    }

    private string GetShout(int which)
    {
		// Builds all three translated lines and returns one, so which must be 0, 1 or 2.
		string[] list = { 
				TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_chargingA"),
                TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_chargingB"),
				TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_chargingC")
            };
		return list[which];
    }

    private void CountdownCooldown()
    {
        if (!skillTutorialActive)
        {
            return;
        }
     
        // Remaining uses, e.g. 3 needed and 1 triggered gives 2.
        actionsLeft = actionsNeeded - actionsTriggered;
        // With no cooldown waves left the skill is ready again: finish if the target is met,
        // otherwise brief the next round.
        if (currentPlayer.cooldownWavesLeft <= 0)
        {
            if (actionsLeft <= 0)
            {
                Control.obscuredWave = 0;
               
                YouMasteredThePower();
            }
            else
            {
                NextRound();
            }
        }
        else if (actionsLeft <= 0)
        {
            Control.obscuredWave = 0;
            YouMasteredThePower();
        }
        else
        {
            // Picks the third charging line when cooldown waves left equals 4 minus
            // availableClassDudes; otherwise the line for waves left minus one, clamped at 0, e.g.
            // 2 waves left gives index 1.
            if (4 - currentPlayer.availableClassDudes == currentPlayer.cooldownWavesLeft)
            {
                 tutText = GetShout(2);
            }
            else
            {
                shoutIndex = currentPlayer.cooldownWavesLeft - 1;
                if (shoutIndex < 0)
                {
                    shoutIndex = 0;
                }
                tutText = GetShout(shoutIndex);
            }
            InGameBubbleManager.Instance.ShowPlayerSpecificText(currentPlayer, tutText);
            InGameBubbleManager.Instance.HideAfter(3f);
        }
    }

    private void YouMasteredThePower()
    {
        // finalShout makes the next WaveDone show the second success line and close the tutorial.
        mode = STEPS.finalShout;
        tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_successA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(currentPlayer, tutText);
        InGameBubbleManager.Instance.HideAfter(3f);
		AnalyticsManager.Instance.UnlockAchievement("achievement_powerTraining_completed");
        Spawner.Instance.gameObject.SendMessage("StartSlowCoinForceSpawn", SendMessageOptions.DontRequireReceiver);
    }

    private void NextRound()
    {
        // Exactly one use left picks the briefingB text, any other count briefingC; both receive
        // the count as the actionsLeft parameter, with negatives shown as 0.
        if (actionsLeft == 1)
        {
            AnalyticsManager.Instance.MidPowerTutorial(actionsLeft);
            tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_briefingB", new Dictionary<string, string> { { "actionsLeft", actionsLeft.ToString() } });
        }
        else
        {
            if (actionsLeft < 0)
            {
                actionsLeft = 0;
            }
            AnalyticsManager.Instance.MidPowerTutorial(actionsLeft);
            tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_briefingC", new Dictionary<string, string> { { "actionsLeft", actionsLeft.ToString() } });
        }
        InGameBubbleManager.Instance.ShowPlayerSpecificText(currentPlayer, tutText);
        // Returning to waitForAction lets CheckAction watch for the next use.
        mode = STEPS.waitForAction;
    }

    private void ResetSlowmo()
    {
        // Run by name through the NewUpdateTimer, three seconds after CheckAction slows time.
        Control.Instance.ChangeTimeScale(1f);
    }

    private void CheckAction()
    {
        if (mode != STEPS.waitForAction)
        {
            return;
        }
        // Any change in this player's per-run counter counts as exactly one use, however far it
        // moved.
        skillActions = StatisticsManager.perRunPerPlayerClassActions[currentPlayer.myPlayerNum];
        if (skillActions != lastSkillActions)
        {
            actionsTriggered++;
            lastSkillActions = skillActions;
            mode = STEPS.cooldown;
            // slowMoBlock lets only the first use in a wave slow time to 0.1; WaveDone clears it.
            if (!slowMoBlock)
            {
                slowMoBlock = true;
                Control.Instance.ChangeTimeScale(0.1f);
                updater.SetNextFunction("ResetSlowmo", 3f);
            }
            tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_powerUsed");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(currentPlayer, tutText);
        }
    }

    private PlayerIdentifier ReturnSkillPlayer()
    {
        // Picks the allowed player with the fewest availableClassDudes; ties keep the earlier
        // player in the list, 99 is the starting bound, and null is returned when nobody
        // qualifies.
        lowestPlayerSkill = 99;
        currentPlayer = null;
        for (int i = 0; i < CreatePlayers.Instance.playersList.Count; i++)
        {
            if (IsPlayerAllowed(CreatePlayers.Instance.playersList[i]) && CreatePlayers.Instance.playersList[i].availableClassDudes < lowestPlayerSkill)
            {
                currentPlayer = CreatePlayers.Instance.playersList[i];
                lowestPlayerSkill = CreatePlayers.Instance.playersList[i].availableClassDudes;
            }
        }

        return currentPlayer;
    }

    private bool IsPlayerAllowed(PlayerIdentifier pid)
    {
        // Only classes with a cooldown skill qualify, minus four excluded class groups.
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

    private void InitTutorialSteps()
    {
        currentPlayer = ReturnSkillPlayer();
        actionsNeeded = 99;
        if (currentPlayer != null)
        {
            // incidentStarted makes the briefing run once per game.
            if (incidentStarted)
            {
                return;
            }
            incidentStarted = true;
            mode = STEPS.waitForAction;
            InGameBubbleManager.Instance.ClearTimer();
            tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_briefingA");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(currentPlayer, tutText);
            // Target uses: 2 for two or fewer availableClassDudes, 3 for exactly three, 4 for four
            // or more.
            if (currentPlayer.availableClassDudes <= 2)
            {
                actionsNeeded = 2;
            }
            if (currentPlayer.availableClassDudes == 3)
            {
                actionsNeeded = 3;
            }
            if (currentPlayer.availableClassDudes >= 4)
            {
                actionsNeeded = 4;
            }
            return;
        }
        // No qualifying player: the tutorial switches off without being marked as played, and the
        // saved weather is restored.
        skillTutorialActive = false;
        Control.tutorialRun = false;
        EnvironmentManager.Instance.ChangeWeatherTo(weatherBefore);
    }

    private void ActivateSkillTutorial()
    {
        AnalyticsManager.Instance.StartPowerTutorial();
        GuiWaveAnnounce.blockWaveAnnounce = true;
        OptionsManager.tipsEnabled = true;
        skillTutorialActive = true;
        Control.tutorialRun = true;
        Control.Instance.SetWaveAnnounce(false);
        // Saved so that both the finish path and the no-player path can restore it.
        weatherBefore = EnvironmentManager.Instance.currentEnvironment;

        EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.tutorial);
    }

    private void SkillTutorialDone()
    {
        AnalyticsManager.Instance.EndPowerTutorial();
        Control.obscuredWave = 0;
        // wavesBeaten is copied from the freshly zeroed wave value.
        Control.Instance.wavesBeaten = Control.obscuredWave;
        Control.tutorialRun = false;
        GuiWaveAnnounce.blockWaveAnnounce = false;
        Control.Instance.SetWaveAnnounce(true);
        skillTutorialActive = false;
        // Persisted through OptionsManager, so Awake removes the component in later sessions.
        OptionsManager.skillTutorialPlayed = true;
        EnvironmentManager.Instance.ChangeWeatherTo(weatherBefore);
        Destroy(this);
    }

    public override void WaveDone()
    {
        if (!skillTutorialActive)
        {
            return;
        }
        if (OptionsManager.skillTutorialPlayed)
        {
            Destroy(this);
        }
        GuiWaveAnnounce.blockWaveAnnounce = false;
        slowMoBlock = false;
        // Resyncs the baseline to the counter, so only changes after this point count as new uses.
        skillActions = StatisticsManager.perRunPerPlayerClassActions[currentPlayer.myPlayerNum];
        lastSkillActions = skillActions;
        // The checks run in order: success closes first, then cooldown may move to finalShout or
        // waitForAction, and finished modes stop before the wave limit check.
        if (mode == STEPS.finalShout)
        {
            tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_successB");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(currentPlayer, tutText);
            InGameBubbleManager.Instance.HideAfter(3f);
            mode = STEPS.done;
            Spawner.Instance.gameObject.SendMessage("StartSlowCoinForceSpawn", SendMessageOptions.DontRequireReceiver);
            SkillTutorialDone();
        }
        if (mode == STEPS.cooldown)
        {
            CountdownCooldown();
        }
        if (mode == STEPS.finalShout || mode == STEPS.done || mode == STEPS.failed)
        {
            return;
        }
        // Training fails once the wave counter reaches 20 without success.
        if (Control.wave >= 20)
        {
            YouFailedTraining();
        }
    }

    private void YouFailedTraining()
    {
        mode = STEPS.failed;
        tutText = TranslationManager.GetRandomUITranslation("powerTutorial_onBoarding_failedA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(currentPlayer, tutText);
        InGameBubbleManager.Instance.HideAfter(3f);
        AnalyticsManager.Instance.FailedPowerTutorial();
        SkillTutorialDone();
    }

    public override void GameStarted()
    {
        // Only a plain highscore run, outside JUMPPADS and with no active powerup, can start the
        // tutorial.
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
        // Clears all progress so each qualifying run starts again from STEPS.none.
        actionsTriggered = 0;
        actionsLeft = 0;
        incidentStarted = false;
        skillActions = 0;
        lastSkillActions = 0;
        frameCounter = 0;
        skillTutorialActive = false;
        mode = STEPS.none;
        bool anyPlayerAllowed = false;
            for (int j = 0; j < CreatePlayers.Instance.playersList.Count; j++)
            {
                if (IsPlayerAllowed(CreatePlayers.Instance.playersList[j]))
                {
                    anyPlayerAllowed = true;
                }
            }
        // At least one allowed player is needed; otherwise the component is removed for this run.
        if (anyPlayerAllowed)
        {
            ActivateSkillTutorial();
        }
        else
        {
            Destroy(this);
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
