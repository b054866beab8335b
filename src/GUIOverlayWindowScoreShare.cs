/*
 * Prepares the score-share dialog in two text variants chosen by isReveal; both show the grabbed
 * game screenshot fitted to the frame's width and aspect inside a slightly larger background.
 */
using UnityEngine;
using TMPro;

public class GUIOverlayWindowScoreShare : MonoBehaviour
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;

	public UnityEngine.UI.Image photo;
	public UnityEngine.UI.Image background;
	private RectTransform rectTransPhoto;
	private RectTransform rectTransBack;
	private Vector2 startSize;

	public bool isReveal;
	
	void Awake()
	{
		startSize = photo.rectTransform.sizeDelta;
	}

	void TranslatePanel()
	{
		if(!isReveal)
		{
			title.text = TranslationManager.GetRandomUITranslation("modalWindow_score_share_title");
			msg.text = TranslationManager.GetRandomUITranslation("modalWindow_score_share_msg");
		}
		else
		{
			title.text = TranslationManager.GetRandomUITranslation("modalWindow_reveal_share_title");
			msg.text = TranslationManager.GetRandomUITranslation("modalWindow_reveal_share_msg");
			// In reveal mode the active GUI is asked to take a picture before the texture is read;
			// DontRequireReceiver avoids an error when it has no TakePicture method.
			ScenesManager.activeGUI.SendMessage("TakePicture", SendMessageOptions.DontRequireReceiver);
		}

		Texture2D thisTex = ScreenShotManagerGame.Instance.GetGrabTexture ();
		photo.color = Color.white;
		photo.sprite = Sprite.Create(thisTex, new Rect(0, 0, thisTex.width, thisTex.height), new Vector2(0.5f, 0.5f));
		// Resetting to the Awake size stops repeated calls from compounding the 90% shrink.
		photo.rectTransform.sizeDelta = startSize;
		// Example: width 400 and a 1920×1080 texture give height about 225.
		photo.rectTransform.sizeDelta = new Vector2(photo.rectTransform.sizeDelta.x, photo.rectTransform.sizeDelta.x / (((float)thisTex.width) / thisTex.height));
		
		background.rectTransform.sizeDelta = photo.rectTransform.sizeDelta;
		// The background keeps the full size while the photo shrinks to 90%, leaving a border.
		photo.rectTransform.sizeDelta *= 0.9f;
	}
}
