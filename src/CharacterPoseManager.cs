/*
 * Activates one pose object and deactivates the others; enabling the component selects the stand
 * pose.
 */
using UnityEngine;

public class CharacterPoseManager : MonoBehaviour
{
	public GameObject[] poses;


	// Use this for initialization
	void OnEnable ()
	{
		SetPose(PlayerPose.Pose.stand);
	}
	
	public void SetPose(int which)
	{
		// A negative index hides every pose.
		if(which >= poses.Length) return;

		for (int i = 0; i < poses.Length; i++) 
		{
			if(i == which)
			{
				poses[i].SetActive(true);
			}
			else
			{
				poses[i].SetActive(false);
			}
		}

	}
	
}
