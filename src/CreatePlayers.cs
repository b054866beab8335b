/*
 * Spawns the player prefab once per slot in a row along z, centred on this object, and keeps the
 * spawned PlayerIdentifiers in playersList. PlayerPositionOffsets must run after PLAYERS changes
 * so the spacing matches, and SpawnPlayers removes the old row before spawning a new one.
 * AnnounceSelectedCharacter marks one slot whose next spawn gets a particle effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreatePlayers : MonoBehaviour {

	// this is the prefab for the player - drag it in in the inspector
	public GameObject playerSource;
	
	
	
	private GameObject go;

	
	private Vector3 startOffset;
	/// <summary>
	/// Gap between neighbouring players along z; it is halved for eight players.
	/// </summary>
	private float distDiff = 2.5f;
	
	public bool useNewCharacter;
	

	public List<PlayerIdentifier> playersList;

	private static CreatePlayers _instance;
	
	public static CreatePlayers Instance
	{
		get
		{
			if (_instance==null)
			{
				_instance = FindObjectOfType(typeof(CreatePlayers)) as CreatePlayers;
			}
			return _instance;
		}
	}
	
	
	public void RandomizePlayers() {
		
		Persistence.Instance.DeleteLastCharacters();
		Control.Instance.RespawnPlayers();
	}

	public void RescanAvatarList() {
		
		Control.Instance.RespawnPlayers();
	}
	
	/// <summary>
	/// Slot just below the middle: 4 players give 1, 8 give 3 and 2 give 0.
	/// </summary>
	public int GetCenterPlayer() {
		
		return Control.PLAYERS/2-1;
		
	} 
	
	void Awake(){
		showNewPlayer = false;

		playersList = new List<PlayerIdentifier>();
		
		PlayerPositionOffsets();
	}
	
	int selectedPlayerPosition;
	bool showNewPlayer;
	
	public void AnnounceSelectedCharacter(int which) {
		selectedPlayerPosition = which;
		showNewPlayer = true;
	}

	/// <summary>
	/// startOffset is half the row length, so the row is centred. With 4 players the slots sit at
	/// −3.75, −1.25, 1.25 and 3.75 from this object; with 8 they run from −4.375 to 4.375 in steps
	/// of 1.25. Other counts keep the previous startOffset.
	/// </summary>
	public void PlayerPositionOffsets() {
		distDiff = 2.5f;
		
		switch(Control.PLAYERS) {
			case 4:
				startOffset = new Vector3(0,0,distDiff*1.5f);
				break;
			case 8:
				startOffset = new Vector3(0,0,distDiff*1.75f);
				distDiff = distDiff*0.5f;
				break;
			case 2:
				startOffset = new Vector3(0,0,distDiff*0.5f);

				break;
		}
		
		
	}
	
	
	
	public void SpawnPlayers() {
		
		StartDeletePlayers();

		CrewManager.Instance.ParsePlaceCrew();
		CharacterClassData.Instance.CountClassAvatars();
		for (int i = 0; i < Control.PLAYERS; i++) {
			
			SpawnPlayer(i, new int[]{0,0}, SpawnMode.init);
		}
	}

	public void TellRescan() {
		for (int i = 0; i < playersList.Count; i++) {
			playersList[i].plc.ScanAvailableClassDudes();
		}
	}
	
	
	public enum SpawnMode {init, selection, resurrect, continueSpawn}
	
		
	public GameObject SpawnPlayer(int num, int[] spawnAva, SpawnMode spawnMode) {
		return 	SpawnPlayer(num, spawnAva, false, spawnMode);	
	}
	
	/// <summary>
	/// With atPosition, the new player replaces the list entry for its slot, so that entry must
	/// already exist. Otherwise the player is appended, and list indices match slot numbers only
	/// when slots are spawned in order.
	/// </summary>
	public GameObject SpawnPlayer(int num, int[] spawnAva, bool atPosition, SpawnMode spawnMode) {

			go = GameObject.Instantiate(playerSource) as GameObject;

			go.transform.position = transform.position - startOffset + new Vector3 (0,0,num*distDiff);
			
			pID = go.GetComponent<PlayerIdentifier>();
			pID.ReceivePlayerNum(num, spawnAva, spawnMode);
			
			go.transform.parent = Persistence.SPAWNATTACH.transform;
			
			if (atPosition) {
				playersList[num] = pID;
			} else {
				playersList.Add(pID);
			}
			
			go.GetComponent<PlayerController>().Init(num);
			

			// showNewPlayer is cleared after one use, so only the next spawn of the selected slot
			// gets the particles.
			if (showNewPlayer && selectedPlayerPosition == num) {
				particles = PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.playerSelectedParticles.transform).transform;
				particles.position = go.transform.position;
				particles.parent = Persistence.SPAWNATTACH;
				particles.transform.localEulerAngles = new Vector3(270,0,0);
				Persistence.AddSpawn(particles.transform);
				showNewPlayer = false;
			}
			return go;
		

	}
	
	
	
	public void StartDeletePlayers() {

		// Deletes players from last to first. On an empty list nothing happens, including no
		// PlayersDeleted call.
		if (playersList.Count > 0) {
			for (int i =  playersList.Count -1; i >= 0; i--) {
				if (playersList[i] != null && playersList[i].myPlayerController != null) {
					playersList[i].myPlayerController.DeletePlayers(-1);
				}
			}
		
			EnvironmentManager.Instance.PlayersDeleted();
			playersList = new List<PlayerIdentifier>();	
		}
	}
	
	
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.R) && Persistence.DEBUGON || Input.GetButtonDown("Randomize")) {
			// Randomizing is only allowed on the start screen.
			if ( Control.Instance.mode == Control.State.startscreen)  {
				RandomizePlayers();
			}
		}
	}
	PlayerIdentifier pID;
	Transform particles;
	
	

}
