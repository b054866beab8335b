/*
 * Builds and shares the pachinko coin photo: TranslatePanel grabs a shot from the pachinko camera
 * and shows it fitted to the frame with translated text, and ShareCoins sends the grabbed texture
 * with a message naming the coins earned, then reports the share to analytics.
 */
using UnityEngine;
using TMPro;

public class GUIOverlayWindowPachinkoCoinsShare : MonoBehaviour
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
		title.text = TranslationManager.GetRandomUITranslation("modalWindow_pachinko_share_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_pachinko_share_msg");

		// The grab must come before GetGrabTexture so the texture holds this camera's shot.
		ScreenShotManager.Instance.GrabCameraPachinko( ShotCamPachinko.Instance.cam );
		Texture2D thisTex = ScreenShotManager.Instance.GetGrabTexture ();
		photo.color = Color.white;
		photo.sprite = Sprite.Create(thisTex, new Rect(0, 0, thisTex.width, thisTex.height), new Vector2(0.5f, 0.5f));
		photo.rectTransform.sizeDelta = startSize;
		// Example: width 500 and a 1000×500 texture give height 250.
		photo.rectTransform.sizeDelta = new Vector2(photo.rectTransform.sizeDelta.x, photo.rectTransform.sizeDelta.x / (((float)thisTex.width) / thisTex.height));
		
		background.rectTransform.sizeDelta = photo.rectTransform.sizeDelta;
		photo.rectTransform.sizeDelta *= 0.9f;
	}

    /// <summary>
    /// ShareCoins reads the texture again rather than keeping its own, so it shares whatever
    /// ScreenShotManager grabbed last.
    /// </summary>
    public void ShareCoins()
    {
        // These locals hide the title and msg fields; the dialog's labels stay unchanged.
        string title = TranslationManager.GetRandomUITranslation("share_pachinko_coins_title");
        string msg = TranslationManager.GetRandomUITranslation("share_pachinko_coins_msg", new System.Collections.Generic.Dictionary<string, string> { { "coins", GUIPachinko.pachinkoCoinsEarned.ToString() } });
        UM_ShareUtility.ShareMedia(title, msg, ScreenShotManager.Instance.GetGrabTexture());

        AnalyticsManager.Instance.PachinkoPhotoShared();
    }
}
