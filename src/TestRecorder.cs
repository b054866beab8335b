/*
 * Saves one player's jump input as JSON in PlayerPrefs under "recordedRun" and reads it back.
 * StoreRun copies the moves, spawn seed, waves beaten and CharacterClassData's available randoms
 * into a RecordedPlayerRun, overwriting any earlier recording. GetRun restores Control's spawn
 * seed from it and returns the moves, or an empty list when nothing is stored.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class TestRecorder : MonoBehaviour {

	//jsonUtility wont serialize 2-dim arrays, so this is a helper class
	[System.Serializable]
	public class RecordedPlayerRun{
		public int spawnSeed;
		public int playerNumber;
		public int endWave;
		public int[] character;
		public int characterLevel;
		public float timeOfDeath;
		public int environment;

		/// <summary>
		/// Each AvailableRandoms entry keeps only its first two ints, stored as x and y.
		/// </summary>
		public Vector2[] availableRandoms;

		public Vector2[] playerMovement;

		
	}


	/// <summary>
	/// Records for player 0.
	/// </summary>
	public static void StoreRun(List<Vector2> jumpList){
		StoreRun(jumpList,0); //default is player 0
	}

	public static void StoreRun(List<Vector2>jumpList, int player){
		Vector2[] movesList = new Vector2[jumpList.Count];

		for(int i = 0; i<jumpList.Count; i++){
			movesList[i] = jumpList[i];
		}

		Debug.Log(JsonUtility.ToJson(CharacterClassData.Instance.AvailableRandoms, true));

		RecordedPlayerRun rp= new RecordedPlayerRun();
		rp.playerMovement = movesList;
		rp.spawnSeed = Control.Instance.spawnSeed;
		rp.endWave = Control.Instance.wavesBeaten;
		rp.playerNumber = player;
		List<int[]> myRandoms = CharacterClassData.Instance.AvailableRandoms;
		rp.availableRandoms = new Vector2[myRandoms.Count];
		
		for(int i = 0; i<myRandoms.Count; i++){
			rp.availableRandoms[i] = new Vector2(myRandoms[i][0], myRandoms[i][1]);
		}

		string fileString = JsonUtility.ToJson(rp, true);
		Debug.Log(fileString);

		PlayerPrefs.SetString("recordedRun", fileString);
	}

	public static List<Vector2> GetRun(){
		List<Vector2> back = new List<Vector2>();

		
		if(PlayerPrefs.HasKey("recordedRun")){
			string str = PlayerPrefs.GetString("recordedRun");
			
			Debug.Log("storedData " + str);
			RecordedPlayerRun rp = JsonUtility.FromJson<RecordedPlayerRun>(str);
			Vector2[] moves = rp.playerMovement;

			// The seed is restored before the empty check, so even a recording with no moves
			// changes it.
			Control.Instance.spawnSeed = rp.spawnSeed;

			if(moves.Length == 0){
				Debug.Log("NO RUN STORED");
				return back;
			}
			for (int i = 0; i < moves.Length; i++) {
				back.Add(moves[i]);
			}
		}

		return back;
	}

}
