using UnityEngine;

/// <summary>
/// Carries the card picked in the collection (or just revealed) back into the game: SelectedCharacter
/// remembers it for the slot being selected, and ParsePlaceCrew, run by CreatePlayers before the
/// players spawn, stores it as that slot's last character, so the player spawns with it, announces it
/// and lets its weather win the start-screen vote.
/// </summary>
public class CrewManager : MonoBehaviour
{
	static private CrewManager _instance;
	static public CrewManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(CrewManager)) as CrewManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Static so the choice survives the reload of the game scene that follows it; a slot of -1
	/// means nothing is waiting.
	/// </summary>
	private static int[] selectedAvt;
	private static int selectedSlot = -1;

	/// <summary>
	/// The manager lives in "Progress", loaded once a start, so nothing chosen in an earlier start waits.
	/// </summary>
	void Awake()
	{
		selectedSlot = -1;
	}

	public void SelectedCharacter(int[] avt)
	{
		selectedAvt = new int[] { avt[0], avt[1] };
		selectedSlot = GameCharacterSelectionManager.SELECTINGCHARACTER;
		// Back on the start screen, Control.BackToGame respawns the players only after a reshuffle.
		Persistence.Instance.ReshuffleNeeded();
	}

	/// <summary>
	/// Places a waiting choice once, then forgets it.
	/// </summary>
	public void ParsePlaceCrew()
	{
		if (selectedSlot < 0)
			return;

		Persistence.Instance.SetLastCharacter(selectedAvt, selectedSlot);
		CreatePlayers.Instance.AnnounceSelectedCharacter(selectedSlot);
		EnvironmentManager.Instance.ForcePlayerWeather(selectedAvt);
		selectedSlot = -1;
	}
}
