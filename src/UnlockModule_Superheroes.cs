/*
 * Wave-based unlocks for four characters, checked once per run at GameEnded. Only the lowest-index
 * character below its target is considered. If wavesBeaten reached that target, its count rises by
 * one, the new value is saved and a progress achievement is incremented. The target therefore sets
 * both the waves needed and the number of such runs required. Once the count reaches the target,
 * character 0 is unlocked outright, and the others are only flagged as available. The module
 * removes itself when ReturnClassCount reports all 4 characters for the class.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockModule_Superheroes : UnlockModule_Base
{
    private int[] currentAvailability;
    private int[] unlockCharacter = new int[2];
    private ObscuredInt[] unlockCharacterObscured = new ObscuredInt[2];

    public override void CharacterChange()
    {
    }

    public override void GameEnded()
    {
        CheckUnlockConditions();
    }

    void CheckUnlockConditions()
    {
        for (int i = 0; i < 4; i++)
        {
            //only if not unlocked and current conditions met.
            if (currentValues[i] < individualTargets[i])
            {
                // Example: with a target of 5, a run beating 5 or more waves raises the count from
                // 2 to 3, and the unlock comes on the fifth such run.
                if (Control.Instance.wavesBeaten >= individualTargets[i]) //just call the score it way more reliable.
                {
                    currentValues[i]++;
                    unlockCharacter[0] = classNum;
                    unlockCharacter[1] = i;
                    // unlockCharacter holds classNum and the character index, reused as the key
                    // for the saved value.
                    CharacterClassData.Instance.SetIndividualTargetConditionValues(currentValues[i], unlockCharacter);
                    // Each qualifying run adds one fixed step to the matching achievement's
                    // progress.
                    if (i == 0) SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement("achievement_5_times_5", 20f);
                    if (i == 1) SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement("achievement_10_times_10", 10f);
                    if (i == 2) SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement("achievement_15_times_15", 6.7f);
                    if (i == 3) SA.Common.Pattern.Singleton<UM_GameServiceManager>.Instance.IncrementAchievement("achievement_20_times_20", 5f);

                    CharacterClassDataSet myDataSet = CharacterClassData.characterClasses[classNum];
                    //the players are no longer locked.
                    if (currentValues[i] >= individualTargets[i] && myDataSet.currentAvailability[unlockCharacter[1]] == 0)
                    {

                        // A new array is built for each unlock, so an array stored earlier in
                        // AVAILABLEUNLOCK is not changed by this one.
                        unlockCharacterObscured = new ObscuredInt[] { unlockCharacter[0], unlockCharacter[1] };
                        if (i == 0)
                        {
                            CharacterBank.ACHIEVEMENTUNLOCK = new ObscuredInt[] { unlockCharacterObscured[0], unlockCharacterObscured[1] };
                            CharacterBank.Instance.UnlockCharacter(unlockCharacterObscured, true);
                            CharacterBank.Instance.AddToNewClassesThisSession(classNum);
                            // The unlock panel is skipped when Persistence.JUMPPADS is set; the
                            // unlock itself still happens.
                            if (!Persistence.JUMPPADS) GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.characterUnlocked, 1f);
                        }
                        else
                        {
                            CharacterBank.Instance.AddToNewClassesThisSession(classNum);
                            CharacterBank.AVAILABLEUNLOCK = unlockCharacterObscured;
                            if (!Persistence.JUMPPADS) GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.characterAvailable, 1f);
                        }
                    }
                }
                // Breaking here means one character at most is evaluated per run, even if later
                // characters' targets are also met.
                break;
            }
        }
        if (CharacterClassData.Instance.ReturnClassCount(classNum) == 4) Destroy(this);


    }

}
