using UnityEngine;

/// <summary>
/// Hands the score share panels the end-of-run picture, which InGameShotCam takes when the last
/// player dies (or a round is won).
/// </summary>
public class ScreenShotManagerGame : MonoBehaviour
{
	static private ScreenShotManagerGame _instance;
	static public ScreenShotManagerGame Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(ScreenShotManagerGame)) as ScreenShotManagerGame;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The last end-of-run picture; null until a run has ended.
	/// </summary>
	public Texture2D GetGrabTexture()
	{
		return InGameShotCam.Instance.GetShotTexture();
	}
}
