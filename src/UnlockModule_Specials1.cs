/*
 * Characters 0 to 2 of this class unlock from lifetime counts of statue, tree and donut props hit,
 * checked at GameEnded. Character 3 unlocks from multipliersHit, but only through the public
 * CheckForShoppingCart, which GameEnded does not call.
 */
using UnityEngine;

public class UnlockModule_Specials1 : UnlockModule_Base
{
    public override void PostInit()
    {
        if (CharacterClassData.Instance.FullClassUnlocked(classNum)) Destroy(this);
    }

    public override void GameEnded()
    {
        CheckUnlockConditions();
    }

    void CheckCharacter(int cCharacter, PoolHelper.Prop whichProp)
    {
        SetCharacter(cCharacter);
        if (CharacterUnlocked()) return;
        // propsHit is indexed by the Prop enum value cast to int.
        SyncConditions(StatisticsManager.statsObject.propsHit[(int)whichProp]);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter])
        {
            // The achievement id is picked by currentCharacter; a character index above 2 would
            // unlock with no achievement here.
            if (currentCharacter == 0) UnlockAndAchievement("achievement_collect_statues");
            if (currentCharacter == 1) UnlockAndAchievement("achievement_collect_trees");
            if (currentCharacter == 2) UnlockAndAchievement("achievement_collect_donuts");
        }

    }

    public void CheckForShoppingCart()
    {
        SetCharacter(3);
        if (CharacterUnlocked()) return;
        SyncConditions(StatisticsManager.statsObject.multipliersHit);
        if (currentValues[currentCharacter] >= individualTargets[currentCharacter])
        {

            UnlockAndAchievement("achievement_multiplier_coinchinko_tier2");
        }
    }

    void CheckUnlockConditions()
    {
        CheckCharacter(0, PoolHelper.Prop.statue);
        CheckCharacter(1, PoolHelper.Prop.tree);
        CheckCharacter(2, PoolHelper.Prop.donut);
    }
}
