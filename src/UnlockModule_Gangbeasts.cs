/*
 * During a run, records the waves-beaten count at wave ends where at least four or at least eight
 * players are present. At game end it checks four characters: per-run coins, the four-player
 * count, the eight-player count and total waves beaten. A character that is already unlocked is
 * skipped. The module removes itself during init once every character in the class is unlocked.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockModule_Gangbeasts : UnlockModule_Base {

	
	private int highest4PlayerAlive;
	private int highest8PlayerAlive;

	public override void PostInit(){
		if (CharacterClassData.Instance.FullClassUnlocked (classNum)) {
			Destroy (this);
		}
	}	
	/// <summary>
	/// Both counts restart every run, so the group conditions depend on a single run.
	/// </summary>
	public override void GameStarted(){
		highest4PlayerAlive = 0;
		highest8PlayerAlive = 0;
	}

	public override void WaveDone(){
			// The value is overwritten at every qualifying wave end, so it holds the count from
			// the last such wave. For example, with 8 players at the ends of waves 1 to 3 and 5
			// players at wave 4, the eight-player count keeps wave 3's value while the four-player
			// count takes wave 4's.
			if(Control.Instance.currentPlayers >= 8){
				highest8PlayerAlive = Control.Instance.wavesBeaten;
			}
			
			if(Control.Instance.currentPlayers >= 4){
				highest4PlayerAlive = Control.Instance.wavesBeaten;
			}
	}
	
		void CheckCharacter1(int cCharacter){			
			SetCharacter( cCharacter);
			if(CharacterUnlocked()) return;
			SyncConditions (StatisticsManager.perRunCoinsCollected);
				if(currentValues[currentCharacter] >= individualTargets[currentCharacter]) {
					UnlockAndAchievement("achievement_collect_coins_oneRun");

			    }
		}
	
		void CheckCharacter2(int cCharacter){			
			SetCharacter( cCharacter);
			if(CharacterUnlocked()) return;
			
			SyncConditions(highest4PlayerAlive);
				if(currentValues[currentCharacter] >= individualTargets[currentCharacter]){
					UnlockAndAchievement("achievement_quartet_oneRun");					
				}
	}

	
		void CheckCharacter3(int cCharacter){			
			SetCharacter( cCharacter);
			if(CharacterUnlocked()) return;
			
			SyncConditions(highest8PlayerAlive);
				if(currentValues[currentCharacter] >= individualTargets[currentCharacter]){
					UnlockAndAchievement("achievement_eight_oneRun");
				}
		}
	
		void CheckCharacter4(int cCharacter){			
			SetCharacter( cCharacter);
			if(CharacterUnlocked()) return;
			// Reads Control.Instance directly without a null check, so Control must exist when
			// GameEnded runs.
			SyncConditions(Control.Instance.wavesBeaten);
				if(currentValues[currentCharacter] >= individualTargets[currentCharacter]){
					UnlockAndAchievement("achievement_reach_wave_tier2");
					
				}
		}
	

	
	

	
	public override void GameEnded(){

		// Character index 2 is checked before index 1. Each check sets its own character, so the
		// order only changes the order in which unlocks are announced.
		CheckCharacter1 (0);
		CheckCharacter3 (2);
		CheckCharacter2 (1);
		CheckCharacter4 (3);
	}
}
