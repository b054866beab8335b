/*
 * Shows a marker object during gameplay until a distance test against CreatePlayers latches it
 * hidden; game over also hides it, and each enable shows it again and clears the latch.
 */
using UnityEngine;

public class GUIInGameNewUnlock : MonoBehaviour
{
	public float	removalValue = 30;
	public GameObject go;

	bool	hideMe;
	Transform	trans;

	void Start ()
	{
		trans = transform;
	}

	void OnEnable ()
	{
		go.SetActive (true);
		hideMe = false;
	}

	void Update ()
	{
		if (Control.Instance == null)
			return;

		if (Control.Instance.mode == Control.State.gameplay)
		{
			if (hideMe)
			{
				if (go.activeSelf)
					go.SetActive (false);
			}
			else
			{
				// The latch sets once the players' x is at most removalValue past this x: at x 100
				// with 30, any players x up to 130 hides it on the next frame.
				if ((trans.position.x + removalValue) >= CreatePlayers.Instance.transform.position.x)
					hideMe = true;

				if (!go.activeSelf)
					go.SetActive(true);
			}
		}

		if (Control.Instance.mode == Control.State.gameover)
		{
			if (go.activeSelf)
				go.SetActive (false);
		}
	}
}
