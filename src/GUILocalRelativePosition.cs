/*
 * Places a UI element horizontally in its player's column: the canvas width is split into
 * Control.PLAYERS equal columns and the element is centred in column playerNum. Awake positions it
 * once, and FixedUpdate repeats this on ticks 1, 11, 21 and so on, or when the player count
 * differs from tempPlayers, unless SetPositioning turned it off. canvas and rt are static, so the
 * first lookup of the object named "Canvas" is shared by every instance.
 */
using UnityEngine;

public class GUILocalRelativePosition : MonoBehaviour
{
	public int 			playerNum;
	public float		xRel = 0;
	public static Canvas 		canvas;
	public static RectTransform rt;
	public Vector2 		screenSize = new Vector2(1,1);
	public Vector2		tempSize = new Vector2();

	public Vector3		tempPos;

	RectTransform	rectTrans;
	bool					doPositioning = true; 

	public void SetPositioning (bool how)
	{
		// Resetting counter makes the next FixedUpdate reach 1, so repositioning happens right
		// away.
		counter = 0;
		doPositioning = how;
	}

	void Awake ()
	{
		rectTrans = GetComponent<RectTransform> ();
		DoPositioning ();
	}

	int		tempPlayers;

	int		counter;

	float		steps;
	Vector3	localPos;

	public void DoPositioning ()
	{
		if (Control.Instance == null)
			return;

		if (canvas == null)
		{
			canvas = GameObject.Find ("Canvas").GetComponent<Canvas> ();
			rt = canvas.gameObject.GetComponent<RectTransform> ();
		}

		screenSize.x = rt.rect.width;
		screenSize.y = rt.rect.height;

		if (screenSize.x != tempSize.x || screenSize.y != tempSize.y || Control.PLAYERS != tempPlayers)
		{
			tempSize.x = screenSize.x;
			tempSize.y = screenSize.y;

			steps = (screenSize.x / Control.PLAYERS);

			localPos = rectTrans.localPosition;
			// Example: width 800 and 4 players give steps 200, so player 2 sits at 100 + 400 =
			// 500.
			localPos.x = (steps * 0.5f) + playerNum * steps;
			rectTrans.localPosition = localPos;
		}
	}

	void FixedUpdate ()
	{
		if (Control.Instance == null || !doPositioning)
			return;

		counter++;

		if (Control.PLAYERS != tempPlayers)
			DoPositioning ();

		if (counter % 10 == 1)
			DoPositioning ();
	}
}
