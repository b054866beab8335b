/*
 * Holds a score type and compares it with Persistence's current score mode every frame.
 */
using UnityEngine;

public class GUIModeResultShow : MonoBehaviour
{
	public Persistence.ScoreType myScoreType;

	void Start ()
	{
	}

	void Update ()
	{
		if (Persistence.Instance.scoreMode != myScoreType)
		{

		}
	}
}
