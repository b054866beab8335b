/*
 * Shows the latest game screenshot as a framed photo: Awake records the photo's designed size, and
 * PhotoShoot turns the grabbed texture into a sprite sized to keep its aspect.
 */
using UnityEngine;
using TMPro;

public class GUIOverlayExplainScoreShare : MonoBehaviour
{
	public UnityEngine.UI.Image photo;
	public UnityEngine.UI.Image background;
	private RectTransform rectTransPhoto;
	private RectTransform rectTransBack;
	private Vector2 startSize;
	
	void Awake()
	{
		startSize = photo.rectTransform.sizeDelta;
	}
	
	void OnEnable()
	{

	}
	
	public void PhotoShoot()
	{
		Texture2D thisTex = ScreenShotManagerGame.Instance.GetGrabTexture();
		photo.color = Color.white;
		photo.sprite = Sprite.Create(thisTex, new Rect(0, 0, thisTex.width, thisTex.height), new Vector2(0.5f, 0.5f));
		// Starting from startSize stops repeated calls from compounding the 90% shrink.
		photo.rectTransform.sizeDelta = startSize;
		// Height is width over aspect: width 400 and a 1920×1080 texture give about 225.
		photo.rectTransform.sizeDelta = new Vector2(photo.rectTransform.sizeDelta.x, photo.rectTransform.sizeDelta.x / (((float)thisTex.width) / thisTex.height));

		background.rectTransform.sizeDelta = photo.rectTransform.sizeDelta;
		photo.rectTransform.sizeDelta *= 0.9f;
	}
}
