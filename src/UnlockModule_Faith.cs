/*
 * Starts the faith incident once during gameplay when the stored number of continues used reaches
 * the required threshold; the check runs on every 31st fixed step. At game end, if the incident
 * happened, it awards an achievement, condition-unlocks the class and publishes the obscured pair
 * as AVAILABLEUNLOCK. It then shows the class-available panel unless JUMPPADS is set and destroys
 * itself. It also removes itself during init when its class is not locked by a condition.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockModule_Faith : UnlockModule_Base {

	private bool incidentHasHappened;

	public override void PostInit(){
   		// Stores the class number in the obscured pair; index 1 keeps its default of 0. GameEnded
   		// later publishes this pair.
   		unlockCharacterObscured[0] = classNum;

		if (!myDataSet.classCurrentlyLockedByCondition) {
			Destroy(this);
		}
			
	}
	
	private int frameCounter;
	
	void FixedUpdate ()
	{
		frameCounter ++;
		
		if (frameCounter > 30) {
			frameCounter = 0;
			CheckForCasualties ();
		}
	}

	
	void CheckForCasualties(){
		if (Control.Instance == null) {
			return;
		}

			if (EnvironmentManager.Instance != null && EnvironmentManager.Instance.weatherblock) {
				return;
			}
		
		if (Control.Instance == null) {
			return;
		}

		if (incidentHasHappened) {
			return;
		}


		if (Control.Instance.mode != Control.State.gameplay) {
			return;
		}

		
		// continuesUsed is read from the stored statistics, not per run, so once the threshold has
		// been met the incident fires early in the next gameplay.
		if (StatisticsManager.statsObject.continuesUsed >= GameSettings.INCIDENT_FAITH_CONTINUESREQUIRED) {	
			incidentHasHappened = true;
			IncidentManager.Instance.StartIncident( IncidentManager.Incident.faith);
		}
	}

	public override void GameEnded(){
		if (incidentHasHappened) {
					AnalyticsManager.Instance.UnlockAchievement ("achievement_catch_passengers_tier2");

					unlockCharacter [0] = classNum;
					unlockCharacter [1] = 0;

					CharacterClassData.Instance.ConditionUnlockClass (classNum);

					CharacterBank.AVAILABLEUNLOCK = unlockCharacterObscured;

		if(!Persistence.JUMPPADS){
			GuiOverlayWindowManager.Instance.ShowPanel (GuiOverlayWindowManager.Panel.classAvailable, 1f);
		}



					Destroy (this);
			}

			}
}
