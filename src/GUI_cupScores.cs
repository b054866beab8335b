/*
 * Per-player cup score labels behind a lazily found singleton. SetTitle sets the title, shows one
 * label per player and writes the scores. SetScores flickers the round winner, and SetWinner moves
 * the flicker to the game winner. OnEnable clears all flicker and centers the title.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class GUI_cupScores : MonoBehaviour
{
	private static GUI_cupScores _instance;
	private int numPlayers;
	public  TextMeshProUGUI[] scores;
	public TextMeshProUGUI title;

	public static GUI_cupScores Instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType(typeof(GUI_cupScores)) as GUI_cupScores;
			
			return _instance;
		}
	}

	void OnEnable()
	{
		DisableBlinking();
		title.alignment = TextAlignmentOptions.Midline;
	}

	private void DisableBlinking()
	{
		for( int i = 0; i < scores.Length; i++ ) 
		{
			// Every label needs a UGUI_ImageColorFlickr component, or this line throws.
			scores[i].gameObject.GetComponent< UGUI_ImageColorFlickr>().enabled = false;
			scores[i].color = Color.white;
		}
	}

	void SetTitle( string txt )
	{
		title.text = txt;

		numPlayers = Control.PLAYERS;
	
		SetPlayers();
		SetScores();
	}

	private void SetPlayers()
	{
		for( int i = 0; i < scores.Length; i++ ) 
		{
			// For example, with 2 players and 4 labels, labels 0 and 1 show and labels 2 and 3
			// hide.
			if (i < Control.PLAYERS)
			{
				scores[i].gameObject.SetActive(true);
			}
			else
			{
				scores[i].gameObject.SetActive(false);
			}
		}
	}

	public void SetScores()
	{
		for( int i = 0; i < scores.Length; i++ ) 
		{
			// Hidden labels are written too, so PLAYERSCORE needs at least as many entries as
			// there are labels.
			scores[i].text = Persistence.PLAYERSCORE[i].ToString();
		}

		if( Control.Instance.roundWinner != -1 )
		{
			// roundWinner indexes the labels directly; -1 means no round winner.
			scores[Control.Instance.roundWinner].GetComponent< UGUI_ImageColorFlickr>().enabled = true;
		}
	}

	public void SetWinner()
	{
		DisableBlinking();
		scores[ Control.Instance.gameWinner ].GetComponent< UGUI_ImageColorFlickr>().enabled = true;
	}
}
