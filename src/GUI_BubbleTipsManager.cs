/*
 * Shows at most a few first-time hint bubbles on the game GUI: collection, player count and mode.
 * The mode field tracks which bubble currently owns the screen, and the matching click method
 * clears it. InitGameGUI evaluates the bubbles in this order: collection, players, mode. Because
 * each first-show check requires mode to be none, an earlier bubble blocks the first show of a
 * later one. The static session flags keep a bubble showing again on later InitGameGUI calls until
 * it is clicked, and Awake resets them.
 */
using UnityEngine;

public class GUI_BubbleTipsManager : MonoBehaviour
{
	public enum BubbleMode
	{
		none,
		collection,
		players,
		mode
	}

	public GameObject collectionBubble;

	public GameObject playersBubble;

	public GameObject modeBubble;

	private int collectionBubbleShows;

	public BubbleMode mode;

	public static bool sessionPlayersChanged;

	public static bool sessionModeChanged;

	private static GUI_BubbleTipsManager _instance;

	public static GUI_BubbleTipsManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (Object.FindObjectOfType(typeof(GUI_BubbleTipsManager)) as GUI_BubbleTipsManager);
			}
			return _instance;
		}
	}

	private void Awake()
	{
		sessionPlayersChanged = false;
		sessionModeChanged = false;
		mode = BubbleMode.none;
	}

	/// <summary>
	/// All bubbles start hidden, so with tips disabled none appear. Mode is not reset here.
	/// </summary>
	public void InitGameGUI()
	{
		collectionBubble.SetActive(false);
		playersBubble.SetActive(false);
		modeBubble.SetActive(false);
		if (OptionsManager.tipsEnabled)
		{
			CollectionBubble();
			PlayersChanged();
			ModeChanged();
		}
	}

	private void ModeChanged()
	{
		// The mode tip can first appear only after the collection bubble has been clicked, because
		// that click sets collectionVisited.
		if (!OptionsManager.modeChangedShown && mode == BubbleMode.none && OptionsManager.collectionVisited)
		{
			sessionModeChanged = true;
			OptionsManager.modeChangedShown = true;
		}
		// This also runs when the flag came from an earlier call. In that case it takes over mode
		// even if another bubble set it just before.
		if (sessionModeChanged)
		{
			modeBubble.SetActive(true);
			mode = BubbleMode.mode;
		}
	}

	public void ModeChangeButtonClick()
	{
		if (mode == BubbleMode.mode)
		{
			sessionModeChanged = false;
			modeBubble.SetActive(false);
			mode = BubbleMode.none;
		}
	}

	public void PlayerChangeButtonClick()
	{
		if (mode == BubbleMode.players)
		{
			sessionPlayersChanged = false;
			playersBubble.SetActive(false);
			mode = BubbleMode.none;
		}
	}

	private void PlayersChanged()
	{
		// Requires at least 4 characters in total. The persisted flag means this first-show
		// happens once, after which only the session flag brings it back.
		if (!OptionsManager.playersChangedShown && CharacterClassData.Instance.totalCharacters >= 4 && mode == BubbleMode.none)
		{
			sessionPlayersChanged = true;
			OptionsManager.playersChangedShown = true;
		}
		if (sessionPlayersChanged)
		{
			playersBubble.SetActive(true);
			mode = BubbleMode.players;
		}
	}

	public void CollectionBubbleClick()
	{
		if (mode == BubbleMode.collection)
		{
			collectionBubble.SetActive(false);
			OptionsManager.collectionVisited = true;
			mode = BubbleMode.none;
		}
	}

	private void CollectionBubble()
	{
		// Needs more than 2 user avatars. Showing this bubble clears both session flags, so the
		// other two bubbles stay off during this call.
		if (CharacterClassData.Instance.UserAvatars.Count > 2 && !OptionsManager.collectionVisited)
		{
			sessionModeChanged = false;
			sessionPlayersChanged = false;
			collectionBubble.SetActive(true);
			mode = BubbleMode.collection;
			// Only the first show on this instance clears Persistence.INSTANTRESTART.
			if (collectionBubbleShows == 0)
			{
				Persistence.INSTANTRESTART = false;
			}
			collectionBubbleShows++;
		}
	}
}
