/*
 * Starts the undead incident once during gameplay, when the lifetime count of people hit reaches
 * INCIDENT_UNDEAD_KILLSREQUIRED. The check is skipped while weatherblock is set. At GameEnded, if
 * the incident has happened, it unlocks an achievement and condition-unlocks the class. It then
 * flags the class as available, shows the panel unless JUMPPADS is set, and removes itself.
 * PostInit removes the module at once if the class is not locked by a condition.
 */
using UnityEngine;

public class UnlockModule_Undead : UnlockModule_Base
{
    private bool incidentHasHappened;

    private int frameCounter;
    public override void PostInit()
    {
        unlockCharacterObscured[0] = classNum;
        if (!myDataSet.classCurrentlyLockedByCondition) Destroy(this);
    }
    private void FixedUpdate()
    {
        CheckForCasualties();

    }
    void CheckForCasualties()
    {
        if (Control.Instance == null) return;
        if (Control.Instance.mode != Control.State.gameplay) return;
        if (EnvironmentManager.Instance != null && EnvironmentManager.Instance.weatherblock) return;
        // The flag stops the incident from being started again on later physics steps.
        if (incidentHasHappened) return;
        if(StatisticsManager.statsObject.totalPeopleHit >= GameSettings.INCIDENT_UNDEAD_KILLSREQUIRED)
        {
			incidentHasHappened = true;
			IncidentManager.Instance.StartIncident(IncidentManager.Incident.undead);
        }
    }

    public override void GameEnded()
    {
        if (incidentHasHappened)
        {
            AnalyticsManager.Instance.UnlockAchievement("achievement_catch_passengers_tier1");
            unlockCharacter[0] = classNum;
            unlockCharacter[1] = 0;
            CharacterClassData.Instance.ConditionUnlockClass(classNum);
            CharacterBank.AVAILABLEUNLOCK = unlockCharacterObscured;
            if (!Persistence.JUMPPADS) GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.classAvailable, 1f);
            Destroy(this);
        }
    }
}
