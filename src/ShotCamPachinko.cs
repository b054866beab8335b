using UnityEngine;

/// <summary>
/// Marks the camera that takes the pachinko share picture (GUIOverlayWindowPachinkoCoinsShare).
/// </summary>
public class ShotCamPachinko : MonoBehaviour
{
	/// <summary>
	/// The camera on this object when not set.
	/// </summary>
	public Camera cam;

	static private ShotCamPachinko _instance;
	static public ShotCamPachinko Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(ShotCamPachinko)) as ShotCamPachinko;
			}
			return _instance;
		}
	}

	void Awake()
	{
		if (cam == null)
		{
			cam = GetComponent<Camera>();
		}
	}
}
