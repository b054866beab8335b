/*
 * Once a Control instance exists, shows the two team score labels only in coinCupTeam score mode.
 * It copies Persistence.TEAMSCORE into them after each frame's updates.
 */
using UnityEngine;
using TMPro;

public class GUI_TeamCoins : MonoBehaviour
{
	public TextMeshProUGUI left;
	public TextMeshProUGUI right;

	/// <summary>
	/// Last values shown; -1 forces the first write. Entry 0 feeds the left label and entry 1 the
	/// right.
	/// </summary>
	private int[] teamScore = new int[2] {-1,-1};

	private bool visibile;
	public GameObject scores;

	void Awake()
	{
		// The scores stay hidden until LateUpdate sees the matching mode.
		visibile = false;
		scores.SetActive (visibile);
	}

	void LateUpdate()
	{
		if( Control.Instance != null )
		{
			if (Persistence.Instance.scoreMode == Persistence.ScoreType.coinCupTeam)
			{
				if (visibile == false)
				{
					visibile = true;
					scores.SetActive (visibile);
				}

				if (teamScore[0] != Persistence.TEAMSCORE[0])
				{
					teamScore[0] = Persistence.TEAMSCORE[0];
					left.text = Persistence.TEAMSCORE[0].ToString ();
				}

				if (teamScore[1] != Persistence.TEAMSCORE[1])
				{
					teamScore[1] = Persistence.TEAMSCORE[1];
					right.text = Persistence.TEAMSCORE[1].ToString ();
				}
			}
			else
			{
				if (visibile == true)
				{
					visibile = false;
					scores.SetActive (visibile);
				}
			}
		}
	}
}
