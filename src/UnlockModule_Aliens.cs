/*
 * Starts the alien incident once per module, on the first wave end where any wave index up to the
 * current one maps to the alien entry in Spawner's unlock list. At game end, if the incident
 * happened, it awards an achievement and condition-unlocks this class and the BROFORCE class. It
 * then unlocks character 0 of this class, shows the unlock panel unless JUMPPADS is set, and
 * destroys itself. It also removes itself during init when its class is not locked by a condition.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockModule_Aliens : UnlockModule_Base {

	private bool incidentHasHappened;

	/// <summary>
	/// These `new` fields hide the base arrays, so base methods such as SetCharacter and
	/// UnlockAndAchievement never see them.
	/// </summary>
	private new int[] unlockCharacter = new int[2];
	private new ObscuredInt[] unlockCharacterObscured = new ObscuredInt[2];


	public override void PostInit(){
   		unlockCharacterObscured[0] = classNum;

		if (!myDataSet.classCurrentlyLockedByCondition) {
			Destroy(this);
		}
	}
	
    private string alienSearchWord = "WAVE_SINGLE_alienUfo";
	private int idx;
	
		public override void WaveDone(){
		if (Control.Instance == null) {
			return;
		}

		if (incidentHasHappened) {
			return;
		}

		if (EnvironmentManager.Instance != null && EnvironmentManager.Instance.weatherblock) {
			return;
		}
		
		// Scans every wave index from 0 through the current wave inclusive, so a trigger wave that
		// was passed still counts later. For example, at wave 5 it checks indices 0 to 5 and skips
		// any past the list's length.
		for(int i = 0; i<=Control.wave;i++){


		idx = i;

		if(idx < 0){
			idx = 0;
		}

				if(Spawner.Instance.obstacleUnlockWavesList.Length > idx && Spawner.Instance.obstacleUnlockWavesList[idx] == alienSearchWord){
						incidentHasHappened = true;
						IncidentManager.Instance.StartIncident( IncidentManager.Incident.alien);
						break;
				}

		}

		


	}

	
	public override void GameEnded(){
		if (incidentHasHappened) {

			unlockCharacter [0] = classNum;
			unlockCharacter [1] = 0;
			// A fresh pair [classNum, 0] is built, and that same array goes both to
			// UnlockCharacter and to ACHIEVEMENTUNLOCK.
			unlockCharacterObscured = new ObscuredInt[]{unlockCharacter [0], unlockCharacter [1]};

			AnalyticsManager.Instance.UnlockAchievement ("achievement_find_the_visitors");
			
			CharacterClassData.Instance.ConditionUnlockClass (classNum);
			CharacterClassData.Instance.ConditionUnlockClass ((int)UnlockClassEnum.BROFORCE);

			CharacterBank.Instance.UnlockCharacter (unlockCharacterObscured,true);
			CharacterBank.ACHIEVEMENTUNLOCK = unlockCharacterObscured;

			CharacterBank.Instance.AddToNewClassesThisSession (classNum);

			if(!Persistence.JUMPPADS){
				GuiOverlayWindowManager.Instance.ShowPanel (GuiOverlayWindowManager.Panel.characterUnlocked, 1f);
			}

			Destroy (this);
		}


	}
}
