/*
 * Sets the camera's orthographic size from the screen aspect ratio: 40 in portrait (aspect below
 * 1) and 32 otherwise. Update recomputes the target every frame but writes to the camera only when
 * the orientation flips or forceChange is set. Start sets forceChange, so the first frame always
 * applies the size.
 */
using DG.Tweening;
using UnityEngine;

public class OptionsCamera : MonoBehaviour
{
	private ScreenOrientation myOrientation;
	
	private Camera gameCamera;

	public bool isPortrait;
	private bool currentIsPortrait;

	private float fovTarget = 32;

	private int players;

	public bool forceChange;

	private Tween fovTween; 
	
	float fovTime = 0.5f;

	private bool lastOrientationIsPortrait = false;

	private bool gameOver;

	private bool gameReady;

	private static OptionsCamera _instance;
	
	public static OptionsCamera Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(OptionsCamera)) as OptionsCamera;
			}
			
			return _instance;
		}
	}

	private float fovVal;

	public static float aspect;

	private void Awake()
	{
	}

	private void Start()
	{
		this.gameCamera = GetComponent<Camera>();
		this.forceChange = true;
	}
	
	private void Update()
	{
		
		
        if (ScreenOrientationManager.aspect < 1f)
        {
            this.isPortrait = true;
            this.fovTarget = 40;
        }
        else
        {
            this.isPortrait = false;
            this.fovTarget = 32;
        }
		// forceChange is public, so other code can set it to reapply the size on the next frame.
		if (lastOrientationIsPortrait != isPortrait || this.forceChange)
		{
			lastOrientationIsPortrait = isPortrait;
			gameCamera.orthographicSize = this.fovTarget;
			this.forceChange = false;
		}
	}

}
