using UnityEngine;

/// <summary>
/// Switches the game camera's glitch image effect on for a moment (the Gamedev skill) and off again
/// when the weather resets.
/// </summary>
public class CameraGlitchHandler : MonoBehaviour
{
	static private CameraGlitchHandler _instance;
	static public CameraGlitchHandler Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(CameraGlitchHandler)) as CameraGlitchHandler;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The glitch effect component on the camera; it stays disabled outside a glitch.
	/// </summary>
	public MonoBehaviour glitchEffect;

	/// <summary>
	/// Seconds of glitch left; 0 when none runs.
	/// </summary>
	public float glitchTimeLeft;

	void Awake()
	{
		KillGlitch();
	}

	public void StartGlitch(float duration)
	{
		glitchTimeLeft = duration;
		glitchEffect.enabled = true;
	}

	public void KillGlitch()
	{
		glitchTimeLeft = 0f;
		glitchEffect.enabled = false;
	}

	void Update()
	{
		if (glitchTimeLeft <= 0f)
			return;

		glitchTimeLeft -= Time.deltaTime;
		if (glitchTimeLeft <= 0f)
			KillGlitch();
	}
}
