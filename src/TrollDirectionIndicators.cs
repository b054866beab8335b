/*
 * Shows or hides every arrow in arrows according to CHEATER.DIRINDICATORS, at Start and whenever
 * SetTrollIndicators is called.
 */
using UnityEngine;

public class TrollDirectionIndicators : MonoBehaviour
{
    public GameObject[] arrows;

	void Start () 
	{
		SetTrollIndicators();
	}

	void SetGameObjects()
	{
		foreach (GameObject g in arrows) 
		{
            g.SetActive(CHEATER.DIRINDICATORS);

        }
	}

	public void SetTrollIndicators()
	{
		SetGameObjects ();
	}
}
