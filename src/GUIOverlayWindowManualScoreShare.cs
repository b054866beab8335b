/*
 * Prepares the manual score-share dialog: translated title and message, then the game screenshot
 * shown as a sprite fitted to the design width with its aspect kept, inside a background frame.
 */
using UnityEngine;
using TMPro;

public class GUIOverlayWindowManualScoreShare : MonoBehaviour
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;

	public UnityEngine.UI.Image photo;
	public UnityEngine.UI.Image background;
	private RectTransform rectTransPhoto;
	private RectTransform rectTransBack;
	private Vector2 startSize;
	
	void Awake()
	{
		startSize = photo.rectTransform.sizeDelta;
	}

	void TranslatePanel()
	{
		title.text = TranslationManager.GetRandomUITranslation("modalWindow_manual_score_share_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_manual_score_share_msg");

		Texture2D thisTex = ScreenShotManagerGame.Instance.GetGrabTexture ();
		photo.color = Color.white;
		photo.sprite = Sprite.Create(thisTex, new Rect(0, 0, thisTex.width, thisTex.height), new Vector2(0.5f, 0.5f));
		// Resetting to the Awake size stops repeated calls from compounding the 90% shrink.
		photo.rectTransform.sizeDelta = startSize;
		// Example: width 300 and a 1080×1920 texture give height 300 / 0.5625 ≈ 533.
		photo.rectTransform.sizeDelta = new Vector2(photo.rectTransform.sizeDelta.x, photo.rectTransform.sizeDelta.x / (((float)thisTex.width) / thisTex.height));
		
		background.rectTransform.sizeDelta = photo.rectTransform.sizeDelta;
		// The background keeps the full size, so the 90% photo leaves a visible border.
		photo.rectTransform.sizeDelta *= 0.9f;
	}
}
