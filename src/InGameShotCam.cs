using System.Collections;
using UnityEngine;

/// <summary>
/// Takes the end-of-run photo: when the last player dies (or a round is won) and the run has ended,
/// its camera looks at that player, renders once, and the picture is kept for the score share panels
/// (GetShotTexture). Then the score share check runs, which leads on to the XP and teaser
/// screens (OverlayOptionsManager.ScoreShareCheck).
/// </summary>
public class InGameShotCam : MonoBehaviour
{
	/// <summary>
	/// A camera that renders only on demand (kept disabled).
	/// </summary>
	public Camera shotCamera;
	/// <summary>
	/// Where the camera stands relative to the player it photographs.
	/// </summary>
	public Vector3 cameraOffset = new Vector3(-6f, 4f, -10f);
	/// <summary>
	/// Real-time seconds between the death and the photo, so the fall is in the picture.
	/// </summary>
	public float shotDelay = 0.6f;

	private Texture2D shot;

	static private InGameShotCam _instance;
	static public InGameShotCam Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(InGameShotCam)) as InGameShotCam;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The last photo taken; null before the first.
	/// </summary>
	public Texture2D GetShotTexture()
	{
		return shot;
	}

	/// <summary>
	/// A new game scene: a photo still pending from the old one is not taken.
	/// </summary>
	public void GameReady()
	{
		StopAllCoroutines();
		shotCamera.enabled = false;
	}

	public void GameOver(GameObject player)
	{
		StopAllCoroutines();
		StartCoroutine(TakeShot(player));
	}

	IEnumerator TakeShot(GameObject player)
	{
		float until = Time.unscaledTime + shotDelay;
		// The run's real end: Control.GameOver has run (not a continue offer; a continue taken meanwhile
		// waits for the next end).
		yield return new WaitUntil(() => Time.unscaledTime >= until && (Control.Instance == null || Control.Instance.mode == Control.State.gameover));
		// A reload in the meantime leaves no run to finish.
		if (Control.Instance == null)
		{
			yield break;
		}

		if (player != null)
		{
			shotCamera.transform.position = player.transform.position + cameraOffset;
			shotCamera.transform.LookAt(player.transform.position);
		}
		Grab();
		OverlayOptionsManager.ScoreShareCheck();
	}

	void Grab()
	{
		int width = Screen.width;
		int height = Screen.height;
		RenderTexture rt = new RenderTexture(width, height, 24);
		shotCamera.targetTexture = rt;
		shotCamera.Render();
		RenderTexture.active = rt;
		Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		RenderTexture.active = null;
		shotCamera.targetTexture = null;
		Destroy(rt);

		if (shot != null)
		{
			Destroy(shot);
		}
		shot = tex;
	}
}
