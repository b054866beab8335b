using UnityEngine;

/// <summary>
/// Parent of the two multiplayer score displays. The game modes pick one with
/// SetScoreDisplayMode and then broadcast SetTitle, SetDescription, SetScores and SetWinner to
/// this object, which reach the shown display.
/// </summary>
public class ScoreDisplayManager : MonoBehaviour
{
	public enum ScoreModes
	{
		cup,
		team
	}

	public GUI_cupScores cupScores;
	public GUI_TeamScores teamScores;

	static private ScoreDisplayManager _instance;
	static public ScoreDisplayManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(ScoreDisplayManager)) as ScoreDisplayManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The start screen shows no scores; a mode shows its display when its run starts.
	/// </summary>
	void OnEnable()
	{
		if (Control.Instance == null || Control.Instance.mode == Control.State.startscreen)
		{
			cupScores.gameObject.SetActive(false);
			teamScores.gameObject.SetActive(false);
		}
	}

	public void SetScoreDisplayMode(ScoreModes mode)
	{
		cupScores.gameObject.SetActive(mode == ScoreModes.cup);
		teamScores.gameObject.SetActive(mode == ScoreModes.team);
	}
}
