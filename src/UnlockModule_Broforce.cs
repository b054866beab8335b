/*
 * At game end, checks the class's four characters in turn, each against its own statistic: per-run
 * people hit, total bomb kills, total ramp kills and total coins in game. A character that is
 * already unlocked is skipped. Any character whose synced value reaches its target is unlocked
 * with an achievement. The module removes itself during init once every character in the class is
 * unlocked.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockModule_Broforce : UnlockModule_Base {


	public override void PostInit(){
			if (CharacterClassData.Instance.FullClassUnlocked (classNum)) {
					Destroy (this);
			}
	}

	public override void GameEnded(){
		// Each call sets its own character before reading the shared fields, so each check stands
		// on its own and several characters can unlock in one game end.
		CheckUnlockConditionsCharacter1 (0);
		CheckUnlockConditionsCharacter2 (1);
		CheckUnlockConditionsCharacter3 (2);
		CheckUnlockConditionsCharacter4 (3);
	}
	


		void CheckUnlockConditionsCharacter1(int cCharacter){			
		    SetCharacter( cCharacter);
			if(CharacterUnlocked()) return;
			// Only this character uses a per-run value; the other three compare stored all-time
			// totals, so they can unlock in a later game without any new progress in that run.
			SyncConditions (StatisticsManager.perRunPeopleHit);
				// The comparison uses whatever values SyncConditions left in currentValues, not
				// the raw statistic passed in.
				if(currentValues[currentCharacter] >= individualTargets[currentCharacter]){
					UnlockAndAchievement("achievement_catch_passengers_oneRun");
				}
		}
	
		void CheckUnlockConditionsCharacter2(int cCharacter){			
		    SetCharacter( cCharacter);
			if(CharacterUnlocked()) return;
			SyncConditions(StatisticsManager.statsObject.totalBombKills);
				if(currentValues[currentCharacter] >= individualTargets[currentCharacter]){
					UnlockAndAchievement("achievement_kill_with_bombs");
				}
		}
	
		void CheckUnlockConditionsCharacter3(int cCharacter){			
		    SetCharacter( cCharacter);
			if(CharacterUnlocked()) return;
			SyncConditions(StatisticsManager.statsObject.totalRampKills);
				if(currentValues[currentCharacter] >= individualTargets[currentCharacter]){
					UnlockAndAchievement("achievement_kill_with_shells");
				}
		}
	
		void CheckUnlockConditionsCharacter4(int cCharacter){			
		    SetCharacter( cCharacter);
			if(CharacterUnlocked()) return;
			SyncConditions(StatisticsManager.statsObject.totalCoinsInGame);
				if(currentValues[currentCharacter] >= individualTargets[currentCharacter]){
					UnlockAndAchievement("achievement_collect_coins");
				}
		}
}
