using UnityEngine;

public class CameraScreenOrientationAdjustment : MonoBehaviour 
{
	public TrackCoin trackScript;
	
	bool myIsPortrait = false;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only records orientation changes; nothing else reacts to them here.
		if (myIsPortrait != ScreenOrientationManager.Instance.isPortrait)
		{
			myIsPortrait = ScreenOrientationManager.Instance.isPortrait;
		}
	}
}
