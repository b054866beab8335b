/*
 * Shows one team's score on child 0's text and marks winners each frame. When the game has a
 * winner, the winning team flashes random colors at 110% scale and the other team drops to 90%.
 * Otherwise a round winner flashes at 110%, and every other team returns to its starting color and
 * scale.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GUITeamScoreSpots : MonoBehaviour
{
	private Color32 myHiliteColor = new Color32(128,232,0,255);
	public int myTeamNum;
	private TextMeshProUGUI tm;
	private int myScore;
	private Image myImage;
	private Color myStartColor;
	private Vector3 startScale;
	private RectTransform rectTrans;

	void Start ()
	{
		tm = transform.GetChild(0).GetComponent<TextMeshProUGUI>();
		myScore = Persistence.TEAMSCORE[myTeamNum];
		tm.text = myScore.ToString();

		myImage = GetComponent<Image>();
		myStartColor = myImage.color;

		rectTrans = GetComponent< RectTransform >();
		// Scales are set from this stored value, so with (1,1,1) a winner reads 1.1 and a loser
		// 0.9 with no drift from frame to frame.
		startScale = rectTrans.localScale;
	}

	void Update ()
	{
		myScore = Persistence.TEAMSCORE[myTeamNum];
		tm.text = myScore.ToString();

		// -1 means the game has no winner yet, so the round result decides the look.
		if (Control.Instance.gameWinner != -1 )
		{
			if (Control.Instance.gameWinner == myTeamNum)
			{
				myImage.color = new Color( GRND.Range(0f,1.01f), GRND.Range(0f,1.01f), GRND.Range(0f,1.01f), 1f);
				rectTrans.localScale = startScale * 1.1f;
			}
			else
			{
				myImage.color = myStartColor;
				rectTrans.localScale = startScale * 0.9f;
			}				
		}
		else if (Control.Instance.roundWinner == myTeamNum)
		{
			myImage.color = new Color( GRND.Range(0f,1.01f), GRND.Range(0f,1.01f), GRND.Range(0f,1.01f), 1f);
			rectTrans.localScale = startScale * 1.1f;
		}
		else
		{
			myImage.color = myStartColor;
			rectTrans.localScale = startScale;
		}
	}
}
