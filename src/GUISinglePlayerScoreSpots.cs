/*
 * Per-player score badge: shows the score from Persistence each frame and highlights the winner
 * with a new random colour each frame and 110% scale. A game winner overrides the round winner;
 * while a game winner exists, other badges shrink to 95%, and otherwise non-winners return to
 * their start colour and scale.
 */
using UnityEngine;
using TMPro;

public class GUISinglePlayerScoreSpots : MonoBehaviour
{
	public int myPlayerNum;
	private TextMeshProUGUI tm;
	private int		myScore;

	Color32					myHiliteColor = new Color32(128,232,  0,255);
	UnityEngine.UI.Image	myImage;
	Color					myStartColor;
	Vector3					startScale;
	RectTransform			rectTrans;

	void Start ()
	{

		// The player number comes from the sibling GUILocalRelativePosition, overriding any value
		// set on this field, and the text lives on the first child.
		myPlayerNum = GetComponent<GUILocalRelativePosition>().playerNum;
		tm = (TextMeshProUGUI) transform.GetChild (0).GetComponent (typeof (TextMeshProUGUI));
		myScore = Persistence.PLAYERSCORE [myPlayerNum];
		tm.text = Persistence.PLAYERSCORE [myPlayerNum].ToString();
		myImage = GetComponent<UnityEngine.UI.Image>();
		myStartColor = myImage.color;
		rectTrans = GetComponent<RectTransform>();
		startScale = rectTrans.localScale;
	}
	
	void Update ()
	{
		tm.text = Persistence.PLAYERSCORE[myPlayerNum].ToString();
		myScore = Persistence.PLAYERSCORE[myPlayerNum];

		// A gameWinner of -1 is treated as no game winner, so round-winner highlighting applies.
		if(Control.Instance.gameWinner != -1)
		{
			if(Control.Instance.gameWinner == myPlayerNum)
			{
				myImage.color = new Color(GRND.Range(0.0f, 1.01f), GRND.Range(0.0f, 1.01f), GRND.Range(0.0f, 1.01f), 1);
				rectTrans.localScale = startScale * 1.1f;
			}
			else
			{
				myImage.color = myStartColor;
				rectTrans.localScale = startScale * 0.95f;
			}
		}
		else
		{
			if(Control.Instance.roundWinner == myPlayerNum)
			{
				myImage.color = new Color(GRND.Range(0.0f, 1.01f), GRND.Range(0.0f, 1.01f), GRND.Range(0.0f, 1.01f), 1);
				rectTrans.localScale = startScale * 1.1f;
			}
			else
			{
				myImage.color = myStartColor;
				rectTrans.localScale = startScale;
			}
		}
	}
}
