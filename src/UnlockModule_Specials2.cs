/*
 * At GameEnded, checks four characters of this class against different statistics. Character 0
 * uses lifetime totalWavesScored, 1 uses boss wins, 2 uses a per-run class action count, and 3
 * uses a lifetime class action count. Each check returns early for an already unlocked character.
 * All but the boss check unlock once currentValues reaches the character's target.
 */
using UnityEngine;

public class UnlockModule_Specials2 : UnlockModule_Base
{
    public override void PostInit()
    {
        if (CharacterClassData.Instance.FullClassUnlocked(classNum)) Destroy(this);
    }

    public override void GameEnded()
    {
        CheckUnlockConditionsCharacter1(0);
        CheckUnlockConditionsCharacter2(1);
        CheckUnlockConditionsCharacter3(2);
        CheckUnlockConditionsCharacter4(3);
    }

    void CheckUnlockConditionsCharacter4(int cCharacter)
    {
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;
        SyncConditions(StatisticsManager.statsObject.classActions[2]);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter])
        {
            UnlockAndAchievement("achievement_shapeshift");
        }

    }

    void CheckUnlockConditionsCharacter3(int cCharacter)
    {
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;
        // This reads perRunClassActions, so only the current run's count is synced, unlike the
        // lifetime statsObject values used by the other checks.
        SyncConditions(StatisticsManager.perRunClassActions[17]);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter])
        {
            UnlockAndAchievement("achievement_undead_action_oneRun");
        }

    }

    void CheckUnlockConditionsCharacter2(int cCharacter)
    {
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;
        // The synced value is not compared with a target here; the unlock below depends only on
        // the boss flag and the lifetime count.
        SyncConditions(StatisticsManager.statsObject.bossBeaten);
        //kill one to the BOSS does not count, it must be beaten.
        if (UnlockModule_Army.bossBeaten)
        {
            if (CharacterUnlocked()) return;
            // Requiring exactly 1 means the unlock fires only on the run that records the first
            // boss win; with a lifetime count of 2 it does not.
            if (StatisticsManager.statsObject.bossBeaten == 1) UnlockAndAchievement("achievement_beat_boss");
        }
    }

    void CheckUnlockConditionsCharacter1(int cCharacter)
    {
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;


        SyncConditions(StatisticsManager.statsObject.totalWavesScored);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter])
        {
            UnlockAndAchievement("achievement_jump_total_waves_tier5");
        }
    }
}
