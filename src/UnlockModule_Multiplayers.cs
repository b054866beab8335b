/*
 * Unlock checks for four characters of one class, run at GameEnded; the module removes itself at
 * PostInit if the class is fully unlocked. Each check selects the character and returns if it is
 * already unlocked. Otherwise it syncs a run value into currentValues and unlocks with an
 * achievement once that value reaches the character's target. The values are: waves beaten while
 * two or more players were present, waves beaten, total basketball score, and waves beaten in the
 * glitchField environment.
 */
using UnityEngine;

public class UnlockModule_Multiplayers : UnlockModule_Base
{
    private int highest2PlayerAlive;
    private int totalHoops;

    public override void PostInit()
    {
        if (CharacterClassData.Instance.FullClassUnlocked(classNum)) Destroy(this);
    }

    public override void GameStarted()
    {
        // Reset at the start of each game, so the two-player count never carries over between
        // runs.
        highest2PlayerAlive = 0;        
    }

    public override void WaveDone()
    {
        // Holds wavesBeaten as of the last wave finished with two or more players. For example, if
        // a player drops out after wave 4, the value stays 4.
        if (Control.Instance.currentPlayers >= 2) highest2PlayerAlive = Control.Instance.wavesBeaten;    
    }

    void CheckCharacter1(int cCharacter)
    {
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;
        SyncConditions(highest2PlayerAlive);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter]) UnlockAndAchievement("achievement_duo_oneRun");

    }
    void CheckCharacter2(int cCharacter)
    {
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;
        SyncConditions(Control.Instance.wavesBeaten);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter]) UnlockAndAchievement("achievement_reach_wave_tier1");

    }
    void CheckCharacter3(int cCharacter)
    {
        // The mode test comes before SetCharacter, so outside basketball mode this character is
        // not selected at all.
        if (Persistence.Instance.scoreMode != Persistence.ScoreType.basketball) return;
        totalHoops = 0;
        // totalHoops is rebuilt on each call; player scores {3, 5} give 8.
        for (int i = 0; i < Persistence.PLAYERSCORE.Length; i++) totalHoops += Persistence.PLAYERSCORE[i];
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;
        SyncConditions(totalHoops);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter]) UnlockAndAchievement("achievement_hoops_oneRun");

    }
    void CheckCharacter4(int cCharacter)
    {
        // Only runs in the glitchField environment; in any other environment the check returns
        // before selecting the character.
        if (EnvironmentManager.Instance.currentEnvironment != EnvironmentManager.Type.glitchField) return;
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;
        SyncConditions(Control.Instance.wavesBeaten);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter]) UnlockAndAchievement("achievement_reach_wave_glitchField");

    }
    public override void GameEnded()
    {
        CheckCharacter1(0);
        CheckCharacter3(2);
        CheckCharacter2(1);
        CheckCharacter4(3);
    }
}
