/*
 * Saves and restores progress as one JSON string in PlayerPrefsX under "saveGame01". WriteSave
 * stores coins, power-ups, statistics as nested JSON, and a JSON string for each class flagged
 * saveRequired. LoadSave reverses this, writing each saved class back by its ID, then rebuilding
 * avatar counts, card sets and, if present, the card collection screen. Classes missing from the
 * save keep their current values.
 */
using UnityEngine;

public class CloudSaveManager : MonoBehaviour
{
	public static void LoadSave()
	{
		string retrieved_json = PlayerPrefsX.GetString("saveGame01");
		// An empty string means nothing was saved, so all current values stay as they are.
		if(retrieved_json == string.Empty)
		{
			Debug.Log("NO SAVE GAME FOUND");
			return;
		}
		
		SaveGame files = JsonUtility.FromJson<SaveGame>(retrieved_json);		
		
		
		CoinBank.COINS = files.coins;
		CoinBank.POWERUPS = files.powerUps;
		
		// Statistics are stored as a JSON string inside the save, so they need a second parse.
		StatisticsManager.GameSaveStats statBack = JsonUtility.FromJson<StatisticsManager.GameSaveStats>(files.stats);
		StatisticsManager.statsObject = statBack;
		
		int idx = files.classes.Length;

		for (int i = 0; i < idx; i++)
		{
			CharacterClass savedClass = JsonUtility.FromJson<CharacterClass>(files.classes[i]);
			
			// ID is the class's index in characterClasses at save time, so loading assumes the
			// same order.
			CharacterClassData.characterClasses[savedClass.ID].classPurchased = savedClass.classPurchased;
			CharacterClassData.characterClasses[savedClass.ID].claimedSetCompleteRewards =  savedClass.rewardTaken;
			CharacterClassData.characterClasses[savedClass.ID].currentIndividualConditionValues = ConvertToObscured(savedClass.currentIndividualConditionValues);
			CharacterClassData.characterClasses[savedClass.ID].currentAvailability = savedClass.availablity;
			CharacterClassData.characterClasses[savedClass.ID].classCurrentlyLockedByCondition = savedClass.currentlyLockedByCondition;

			CharacterClassData.Instance.ClassSaveRequired(savedClass.ID);
			CharacterClassData.Instance.LoadCheckAvailableAvatars(savedClass.ID);
		}
		
		CharacterClassData.Instance.CountClassAvatars();
		
		PlaceCardSets.Instance.LoadGameRefresh();
		
		if(GuiCardCollection.Instance != null)
		{			
			GuiCardCollection.Instance.RefreshAllCards();
		}
		
		Debug.Log("LOAD DONE");
	}

	/// <summary>
	/// Copies element by element between ObscuredInt and int arrays of the same length, used for
	/// the individual condition values on save and load.
	/// </summary>
	public static int[] ConvertFromObscured(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] obscuredArray)
	{
		int idx = obscuredArray.Length;
		int[] returnArray = new int[idx];
		for (int i = 0; i < idx; i++)
		{
			returnArray[i] = (int)obscuredArray[i];
		}

		return returnArray;
	}

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] ConvertToObscured(int[] newUnobscuredArray)
	{
		int idx = newUnobscuredArray.Length;
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] obscuredArray = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[idx];
		for (int i = 0; i < idx; i++)
		{
			obscuredArray[i] = newUnobscuredArray[i];
		}
		
		return obscuredArray;
	}
	
	
	public static void WriteSave()
	{
		SaveGame files = new SaveGame();
		
		files.stats = JsonUtility.ToJson(StatisticsManager.statsObject);

		
		files.coins = CoinBank.COINS;
		files.powerUps = CoinBank.POWERUPS;

		int numberOfClasses = CharacterClassData.characterClasses.Count;
		CharacterClassDataSet classData;


		// Two passes: the first counts flagged classes so the array is exactly sized, so 3 flagged
		// out of 20 classes gives a 3-slot array filled in index order.
		int numOfSaveClasses = 0;

		for (int i = 0; i < numberOfClasses; i++)
		{
			classData = CharacterClassData.characterClasses[i];
			if(classData.saveRequired)
			{
				numOfSaveClasses++;
			}
		}

		files.classes = new string[numOfSaveClasses];



		int idx = 0;
		for (int i = 0; i < numberOfClasses; i++)
		{
			classData = CharacterClassData.characterClasses[i];
			
			if(classData.saveRequired)
			{
				CharacterClass saveFile = new CharacterClass();
				
				saveFile.rewardTaken = classData.claimedSetCompleteRewards;
				saveFile.classPurchased = classData.classPurchased;
				saveFile.prefsName = classData.prefsFileName;
				saveFile.ID = i;
				saveFile.currentIndividualConditionValues = ConvertFromObscured(classData.currentIndividualConditionValues);
				saveFile.availablity = classData.currentAvailability;
				saveFile.currentlyLockedByCondition = classData.classCurrentlyLockedByCondition;
				
				files.classes[idx] = JsonUtility.ToJson(saveFile);
				idx++;
			}
		}
					
		string json = JsonUtility.ToJson(files);
		PlayerPrefsX.SetString("saveGame01",json);
		Debug.Log("json " + json);
		
	}



	/// <summary>
	/// Top-level save record; classes holds one JSON string per saved class.
	/// </summary>
	[SerializeField]
	public class SaveGame {
		public string[] classes;
		public string stats;
		
		public int coins;
		public int powerUps;
	}

	/// <summary>
	/// Per-class record; ID links it back to its slot in characterClasses.
	/// </summary>
	[SerializeField]
	public class CharacterClass {
		public string prefsName = string.Empty;
		public bool classPurchased;
		public bool rewardTaken;
		public int[] availablity;
		public int[] currentIndividualConditionValues;
		public int ID;
		public bool currentlyLockedByCondition;
	}
}
