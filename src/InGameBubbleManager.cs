using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The speech bubble over a player: tips, tutorial lines and comments. Tutorials also register
/// callbacks here that are sent to them by SendMessage when a player jumps or lands, or when the
/// bubble is clicked (skip). Callbacks stay until ClearCallback.
/// </summary>
public class InGameBubbleManager : MonoBehaviour
{
	public enum ActionType
	{
		jump,
		land,
		skip
	}

	class Callback
	{
		public ActionType action;
		public GameObject target;
		public string method;
		public int playerNumber;
	}

	/// <summary>
	/// The bubble's root (with a SpeechBubbleClick); it follows the player it speaks for.
	/// </summary>
	public GameObject bubble;
	public TMP_Text bubbleText;
	/// <summary>
	/// World offset of the bubble above the player's position.
	/// </summary>
	public Vector3 offset = new Vector3(0f, 4f, 0f);

	private Transform target;
	private PlayerIdentifier targetPlayer;
	private float hideTime = -1f;
	private bool clickHide;
	private List<Callback> callbacks = new List<Callback>();

	static private InGameBubbleManager _instance;
	static public InGameBubbleManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(InGameBubbleManager)) as InGameBubbleManager;
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
		bubble.SetActive(false);
	}

	/// <summary>
	/// Nothing is shown when that slot has no player.
	/// </summary>
	public void ShowPlayerSpecificText(int playerNumber, string text)
	{
		PlayerIdentifier player = FindPlayer(playerNumber);
		if (player == null)
		{
			return;
		}
		ShowPlayerSpecificText(player, text);
	}

	/// <summary>
	/// Replaces the text; a running HideAfter timer keeps running (ClearTimer stops it).
	/// </summary>
	public void ShowPlayerSpecificText(PlayerIdentifier player, string text)
	{
		targetPlayer = player;
		target = player.transform;
		bubbleText.text = text;
		bubble.SetActive(true);
		FollowTarget();
	}

	/// <summary>
	/// A random living player (any player on the start screen) says the text for duration seconds.
	/// </summary>
	public void ShowRandomPlayerText(string text, float duration)
	{
		int playerNumber = Control.Instance.GetRandomActivePlayer();
		if (playerNumber == -1)
		{
			return;
		}
		ShowPlayerSpecificText(playerNumber, text);
		HideAfter(duration);
	}

	/// <summary>
	/// Counted in real time, so slow motion does not keep a line up longer.
	/// </summary>
	public void HideAfter(float seconds)
	{
		hideTime = Time.unscaledTime + seconds;
	}

	public void ClearTimer()
	{
		hideTime = -1f;
	}

	/// <summary>
	/// With click hide on, a click on the bubble closes it.
	/// </summary>
	public void SetClickHide(bool hide)
	{
		clickHide = hide;
	}

	public void HideBubble()
	{
		ClearTimer();
		target = null;
		targetPlayer = null;
		bubble.SetActive(false);
	}

	/// <summary>
	/// From SpeechBubbleClick: fires the skip callbacks.
	/// </summary>
	public void BubbleClicked()
	{
		Fire(ActionType.skip, -1);
		if (clickHide)
		{
			HideBubble();
		}
	}

	/// <summary>
	/// playerNumber -1 means any player (and is what skip callbacks use). The same callback is
	/// registered only once.
	/// </summary>
	public void SetCallBack(ActionType action, GameObject target, string methodName, int playerNumber)
	{
		foreach (Callback c in callbacks)
		{
			if (c.action == action && c.target == target && c.method == methodName && c.playerNumber == playerNumber)
			{
				return;
			}
		}
		Callback cb = new Callback();
		cb.action = action;
		cb.target = target;
		cb.method = methodName;
		cb.playerNumber = playerNumber;
		callbacks.Add(cb);
	}

	public void ClearCallback()
	{
		callbacks.Clear();
	}

	public void PlayerJump(PlayerController player)
	{
		Fire(ActionType.jump, player.myPlayerNum);
	}

	public void PlayerLand(PlayerController player)
	{
		Fire(ActionType.land, player.myPlayerNum);
	}

	/// <summary>
	/// A dying player stops talking.
	/// </summary>
	public void PlayerDie(PlayerClass player)
	{
		if (targetPlayer != null && targetPlayer == player.pID)
		{
			HideBubble();
		}
	}

	public void DeletePlayer(PlayerController player)
	{
		if (target != null && target == player.transform)
		{
			HideBubble();
		}
	}

	/// <summary>
	/// Works on a copy: a callback may clear or add callbacks (Tutorial_Jumping does).
	/// </summary>
	void Fire(ActionType action, int playerNumber)
	{
		List<Callback> current = new List<Callback>(callbacks);
		foreach (Callback c in current)
		{
			if (c.action != action)
			{
				continue;
			}
			if (c.playerNumber != -1 && c.playerNumber != playerNumber)
			{
				continue;
			}
			if (c.target == null)
			{
				continue;
			}
			c.target.SendMessage(c.method, SendMessageOptions.DontRequireReceiver);
		}
	}

	PlayerIdentifier FindPlayer(int playerNumber)
	{
		foreach (PlayerIdentifier p in CreatePlayers.Instance.playersList)
		{
			if (p != null && p.myPlayerNum == playerNumber)
			{
				return p;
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
		if (target == null || (hideTime >= 0f && Time.unscaledTime >= hideTime))
		{
			HideBubble();
			return;
		}
		FollowTarget();
	}

	void FollowTarget()
	{
		bubble.transform.position = target.position + offset;
	}
}
