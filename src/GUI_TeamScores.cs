/*
 * Copies the two team scores into the left and right labels after each frame's updates, writing
 * only on change. Other code can set the title and description text.
 */
using UnityEngine;
using TMPro;

public class GUI_TeamScores : MonoBehaviour
{
	public TextMeshProUGUI left;
	public TextMeshProUGUI right;

	/// <summary>
	/// -1 forces both labels to be written on the first LateUpdate.
	/// </summary>
	private int[] teamScore = new int[2] {-1,-1};

	private bool visibile;
	public GameObject scores;

	public TextMeshProUGUI title;
	public TextMeshProUGUI description;

	public void SetTitle( string txt)
	{
		title.text = txt;
	}

	public void SetDescription( string txt)
	{
		description.text = txt;
	}

	void LateUpdate()
	{
		if (teamScore[0] != Persistence.TEAMSCORE[0])
		{
			teamScore[0] = Persistence.TEAMSCORE[0];
			left.text = Persistence.TEAMSCORE[0].ToString();
		}

		if (teamScore[1] != Persistence.TEAMSCORE[1])
		{
			teamScore[1] = Persistence.TEAMSCORE[1];
			right.text = Persistence.TEAMSCORE[1].ToString();
		}
	}
}
