using TMPro;
using UnityEngine;

/// <summary>
/// The last player to die says a few last words: a death comment, the plea for a continue, the
/// words when the continue is skipped, or thanks when it is taken. Only while the game mode
/// allows it (GameMode.showLastWordsBubble). Once the final words of a run are said, nothing
/// more is said until the next StartGame.
/// </summary>
public class LastWordsBubble : MonoBehaviour
{
	public enum Reason
	{
		death,
		continueDeath,
		continuePlea,
		continueThank
	}

	public GameObject bubble;
	public TMP_Text bubbleText;
	/// <summary>
	/// World offset of the bubble above the player.
	/// </summary>
	public Vector3 offset = new Vector3(0f, 4f, 0f);
	/// <summary>
	/// Real-time seconds the words stay; the continue plea stays until the continue is decided.
	/// </summary>
	public float showTime = 3f;

	private int playerNumber = -1;
	private float hideTime = -1f;
	private bool finalWordsSaid;

	static private LastWordsBubble _instance;
	static public LastWordsBubble Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(LastWordsBubble)) as LastWordsBubble;
			}
			return _instance;
		}
	}

	void Awake()
	{
		bubble.SetActive(false);
	}

	/// <summary>
	/// A run (or its continuation) starts: the next death gets its last words again.
	/// </summary>
	public void StartGame()
	{
		finalWordsSaid = false;
	}

	/// <summary>
	/// Skipping a continue says its words and then ends the run as a death, so the death comment
	/// that follows is not said over them.
	/// </summary>
	public void ShowLastWords(Reason reason)
	{
		if (!GameMode.showLastWordsBubble || finalWordsSaid)
		{
			return;
		}
		if (Control.Instance.lastPlayerID != null)
		{
			playerNumber = Control.Instance.lastPlayerID.myPlayerNum;
		}

		bubbleText.text = TranslationManager.GetRandomUITranslation(TranslationKey(reason));
		bubble.SetActive(true);
		hideTime = reason == Reason.continuePlea ? -1f : Time.unscaledTime + showTime;
		if (reason == Reason.death || reason == Reason.continueDeath)
		{
			finalWordsSaid = true;
		}
		LateUpdate();
	}

	string TranslationKey(Reason reason)
	{
		switch (reason)
		{
		case Reason.continuePlea:
			return "game_continue_plea";
		case Reason.continueDeath:
			return "game_continue_skipDeath";
		case Reason.continueThank:
			return "game_continue_thank";
		default:
			return "death_comment";
		}
	}

	/// <summary>
	/// The bubble follows whoever is in the speaker's slot now, so the thanks come from the
	/// player respawned there by a continue.
	/// </summary>
	Transform Speaker()
	{
		if (CreatePlayers.Instance == null || playerNumber < 0)
		{
			return null;
		}
		foreach (PlayerIdentifier p in CreatePlayers.Instance.playersList)
		{
			if (p != null && p.myPlayerNum == playerNumber)
			{
				return p.transform;
			}
		}
		return null;
	}

	void LateUpdate()
	{
		if (!bubble.activeSelf)
		{
			return;
		}
		Transform speaker = Speaker();
		if (speaker == null || (hideTime >= 0f && Time.unscaledTime >= hideTime))
		{
			bubble.SetActive(false);
			return;
		}
		bubble.transform.position = speaker.position + offset;
	}
}
