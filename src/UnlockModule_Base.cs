/*
 * Base for per-class unlock modules. Init binds a module once to a class's data set, takes that
 * set's target and current-value arrays, and then calls PostInit. Game events reach subclasses
 * through the empty virtual hooks. For each character a subclass calls SetCharacter first, then
 * CharacterUnlocked, SyncConditions and a comparison against individualTargets, and finally
 * UnlockAndAchievement. All of these read the shared currentCharacter and unlockCharacter fields.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockModule_Base : MonoBehaviour {


	 [HideInInspector]
	public int classNum;

		public CharacterClassDataSet myDataSet; //This holds the target conditions


	//Target conditions per character
	 [HideInInspector]
	public ObscuredInt[] individualTargets;

	 [HideInInspector]
	public ObscuredInt[] currentValues;

	 	/// <summary>
	 	/// Makes Init run only once; later calls, even with another class number, are ignored.
	 	/// </summary>
	 	private bool initialised;

	 [HideInInspector]
	public int currentCharacter;

	

		[HideInInspector]
		public ObscuredBool[] awarded = new ObscuredBool[4];


		[HideInInspector]
		public int[] unlockCharacter = new int[2];

		[HideInInspector]
		public ObscuredInt[] unlockCharacterObscured = new ObscuredInt[2];


	
		// Synchronize the conditions of this class to the running run so achievement testing happens on the latest values
		public void SyncConditions(int matchValue){

					// Only when the value differs from the stored one is the whole currentValues
					// array replaced with what CharacterClassData returns. SetCharacter must run
					// first so that currentCharacter and unlockCharacter refer to the same
					// character.
					if(matchValue != currentValues[currentCharacter]){
						currentValues = CharacterClassData.Instance.SetIndividualTargetConditionValues (matchValue, unlockCharacter);
					}

		}
		
		public void SetCharacter(int whichCharacter){
			// Writes the pair [classNum, character] into both the plain and the obscured arrays.
			// Every later step for this character depends on that pair.
			currentCharacter = whichCharacter; //0,1,2,3
			unlockCharacter[0] = classNum;
			unlockCharacter[1] = currentCharacter;
			
			unlockCharacterObscured[0] = unlockCharacter[0];
			unlockCharacterObscured[1] = unlockCharacter[1];			
		}


	public void UnlockAndAchievement(string achi){
		Debug.Log("AWARDED "+ achi + "   "+ unlockCharacterObscured[0]+":"+unlockCharacterObscured[1]);
			AnalyticsManager.Instance.UnlockAchievement (achi);
			// ACHIEVEMENTUNLOCK receives a new array, so later SetCharacter calls on
			// unlockCharacterObscured do not change it.
			CharacterBank.ACHIEVEMENTUNLOCK = new ObscuredInt[]{unlockCharacterObscured[0],unlockCharacterObscured[1]}; 
			 CharacterBank.Instance.UnlockCharacter (unlockCharacterObscured,true);

		if(!Persistence.JUMPPADS){
				GuiOverlayWindowManager.Instance.ShowPanel (GuiOverlayWindowManager.Panel.characterUnlocked, 1f,true);
		}


	}



	public bool CharacterUnlocked(){
		// An availability of 1 or more counts as unlocked.
		if (CharacterClassData.characterClasses [classNum].currentAvailability [currentCharacter] >= 1) {
			return true;
		}
		return false;
	}

	//Initialise target conditions per character
	public virtual void Init(int whichClassNum){
			if (initialised) {
				return;
			}
			initialised = true;
				classNum = whichClassNum;
				// Indexes the static class table by the class number, so whichClassNum must be a
				// valid index.
				myDataSet = CharacterClassData.characterClasses[classNum];
				individualTargets = myDataSet.individualConditionTargets;
				currentValues = myDataSet.currentIndividualConditionValues;
				PostInit ();
	}

		public virtual void PostInit(){}//post init calls

		public virtual void GameStarted(){}
		public virtual void WaveDone(){}
		public virtual void CharacterChange(){}
		public virtual void GameEnded(){}
}
