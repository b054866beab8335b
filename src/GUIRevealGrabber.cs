/*
 * TakePicture shows the photo backdrop, switches the root canvas to world space at a fixed small
 * scale, renders the scene camera, grabs its image through ScreenShotManager, then restores render
 * mode, backdrop and scale.
 */
using UnityEngine;
using TMPro;

public class GUIRevealGrabber : MonoBehaviour 
{
	public GameObject photoBack;

	void Awake()
	{
		photoBack.SetActive(false);
	}

	public void TakePicture()
	{
		photoBack.SetActive(true);
		
		Canvas root = ScreenOrientationManager.Instance.gameObject.GetComponent<Canvas>();
		RenderMode storedRenderMode = root.renderMode;
		root.renderMode = RenderMode.WorldSpace;
		RectTransform thisRect = root.gameObject.GetComponent<RectTransform>();
		Vector3 oldScale = thisRect.localScale;
		
		thisRect.localScale = new Vector3(0.02423983f, 0.02423983f, 0.02423983f);
		
		// Layout is forced before rendering so the new mode and scale appear in the shot.
		Canvas.ForceUpdateCanvases();
		ScenesManager.Instance.gameObject.GetComponent<Camera>().Render();
		
		ScreenShotManager.Instance.GrabCamera( ScenesManager.Instance.gameObject.GetComponent<Camera>(), false);
		
		Texture2D thisTex = ScreenShotManager.Instance.GetGrabTexture();

		root.renderMode = storedRenderMode;
		photoBack.SetActive(false);
		thisRect.localScale = oldScale;
		// Forced again so the canvas redraws with its restored settings.
		Canvas.ForceUpdateCanvases();
	}
}
