/*
 * Starts the glitch-field incident once during gameplay when the stored action count for the
 * GLITCHFIELD class reaches the required threshold. At game end, if the incident happened, it
 * awards an achievement, condition-unlocks the class and publishes the obscured pair as
 * AVAILABLEUNLOCK. It then shows the class-available panel unless JUMPPADS is set and destroys
 * itself. It also removes itself during init when its class is not locked by a condition.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockModule_Glitchfield : UnlockModule_Base {

	private bool incidentHasHappened;

	public override void PostInit(){
   		unlockCharacterObscured[0] = classNum;

		if (!myDataSet.classCurrentlyLockedByCondition) {
			Destroy(this);
		}
			
	}
	
	private int frameCounter;
	
	void FixedUpdate ()
	{
		// Unlike the Army and Faith modules, this check runs on every fixed step with no frame
		// counter.
		CheckForCasualties ();
	}
		
	
	void CheckForCasualties(){
		
		if (Control.Instance == null) {
			return;
		}
		
		if (Control.Instance.mode != Control.State.gameplay) {
			return;
		}

		if (EnvironmentManager.Instance != null && EnvironmentManager.Instance.weatherblock) {
			return;
		}
		
		if (incidentHasHappened) {
			return;
		}

		
		// The count comes from the stored statistics, not per run, so once the threshold has been
		// met the incident fires early in the next gameplay.
		if (StatisticsManager.statsObject.classActions[(int)UnlockClassEnum.GLITCHFIELD] >= GameSettings.INCIDENT_GAMEDEV_GLITCHESREQUIRED) {	
			incidentHasHappened = true;
			IncidentManager.Instance.StartIncident( IncidentManager.Incident.glitchField);
		}
	}
	
	public override void GameEnded(){
		if (incidentHasHappened) {
			AnalyticsManager.Instance.UnlockAchievement ("achievement_glitchField");
			
			unlockCharacter [0] = classNum;
			unlockCharacter [1] = 0;
			
			CharacterClassData.Instance.ConditionUnlockClass (classNum);
						// Publishes the pair prepared in PostInit, which is [classNum, 0].
						CharacterBank.AVAILABLEUNLOCK = unlockCharacterObscured;
		if(!Persistence.JUMPPADS){
			GuiOverlayWindowManager.Instance.ShowPanel (GuiOverlayWindowManager.Panel.classAvailable, 1f);
		}
			
			Destroy (this);
		}
		
	}
}
