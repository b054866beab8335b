using UnityEngine;

/// <summary>
/// Takes share pictures from a camera: GrabCamera renders it and copies its view into a new
/// texture that GetGrabTexture then hands out (the reveal and pachinko share panels). The grab has
/// to come first, or GetGrabTexture returns the previous picture.
/// </summary>
public class ScreenShotManager : MonoBehaviour
{
	private Texture2D grabTexture;

	static private ScreenShotManager _instance;
	static public ScreenShotManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(ScreenShotManager)) as ScreenShotManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Renders cam and keeps its view; with square only the centred square of it, the largest
	/// that fits.
	/// </summary>
	public void GrabCamera(Camera cam, bool square)
	{
		int width = cam.pixelWidth;
		int height = cam.pixelHeight;
		int x = 0;
		int y = 0;
		if (square)
		{
			int side = Mathf.Min(width, height);
			x = (width - side) / 2;
			y = (height - side) / 2;
			width = side;
			height = side;
		}

		cam.Render();
		Texture2D tex = new Texture2D(width, height);
		tex.ReadPixels(new Rect(x, y, width, height), 0, 0);
		tex.Apply();

		if (grabTexture != null)
		{
			Destroy(grabTexture);
		}
		grabTexture = tex;
	}

	/// <summary>
	/// The pachinko share picture is square, so it frames the board the same in both
	/// orientations.
	/// </summary>
	public void GrabCameraPachinko(Camera cam)
	{
		GrabCamera(cam, true);
	}

	/// <summary>
	/// The last picture grabbed; null before the first grab.
	/// </summary>
	public Texture2D GetGrabTexture()
	{
		return grabTexture;
	}
}
