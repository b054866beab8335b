using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The end-of-run teasers: after the level-up sequence Show lays out up to maxTeasers offers, most
/// important first, each a copy of teaserPrefab with its text (teasers_* keys), ribbon colour and
/// the action its Teaser runs when pressed: share a new high score, open a ready present (or see
/// how long until the next), buy a new character (or see the coins still missing), double the
/// run's coins or win a pachinko drop for a video ad, rate the game. ClearContainer removes them.
/// </summary>
public class TeaserContainer : MonoBehaviour
{
	/// <summary>
	/// A Teaser with its Button, a TextMeshProUGUI for the text and optionally
	/// SetTeaserButtonType / GUITeaserButtonFullArea for the colour.
	/// </summary>
	public GameObject teaserPrefab;
	/// <summary>
	/// Where the teasers go; this object when not set.
	/// </summary>
	public Transform container;
	public int maxTeasers = 3;
	public Vector3 firstPosition = Vector3.zero;
	public Vector3 step = new Vector3(0f, -130f, 0f);
	/// <summary>
	/// Runs played before the rate plea may show (once).
	/// </summary>
	public int ratePleaRuns = 10;

	public const string ratePleaDoneKey = "teasers.ratePleaDone";

	private List<GameObject> teasers = new List<GameObject>();

	static private TeaserContainer _instance;
	static public TeaserContainer Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(TeaserContainer)) as TeaserContainer;
			}
			return _instance;
		}
	}

	public void ClearContainer()
	{
		foreach (GameObject teaser in teasers)
		{
			if (teaser != null)
			{
				Destroy(teaser);
			}
		}
		teasers.Clear();
	}

	public void Show(int wavesBeaten, int oldHighscore)
	{
		ClearContainer();

		if (wavesBeaten > oldHighscore && wavesBeaten > 0)
		{
			AddTeaser(TranslationManager.GetUITranslation("teasers_share_highscore"), ColorPalette.Gamecolor.orange, label => ShareHighscore(wavesBeaten));
		}

		if (PresentManager.PresentReady())
		{
			AddTeaser(TranslationManager.GetUITranslation("teasers_get_present"), ColorPalette.Gamecolor.red, label => PresentManager.ClaimPresent());
		}

		if (CoinBank.Instance.BuyCardForCoinsPossible())
		{
			AddTeaser(TranslationManager.GetUITranslation("teasers_get_new_character"), ColorPalette.Gamecolor.green, label => BuyCharacter());
		}

		if (AdReady())
		{
			int coins = (int)StatisticsManager.perRunCoinsCollected;
			if (coins > 0)
			{
				if (AddTeaser(TranslationManager.GetUITranslation("teasers_double_coins_for_run", Amount(coins)), ColorPalette.Gamecolor.yellow, label => WatchVideoAd(coins, label)))
				{
					AnalyticsManager.Instance.DoubleRunCoinsAdTeaserShown();
				}
			}
			else
			{
				AddTeaser(TranslationManager.GetUITranslation("teasers_watch_video"), ColorPalette.Gamecolor.purple, label => WatchVideoAd(coins, label));
			}
		}

		if (!PresentManager.PresentReady())
		{
			AddTeaser(PresentManager.RemainingWaitText("teasers_present_remainingTime"), ColorPalette.Gamecolor.blue, label => OfferNotifications());
		}

		if (!CoinBank.Instance.BuyCardForCoinsPossible())
		{
			AddTeaser(TranslationManager.GetUITranslation("teasers_coinBuy_remainingCoins", Amount(CoinBank.Instance.remainingCoins)), ColorPalette.Gamecolor.teal, label => ScenesManager.Instance.GameToCollection());
		}

		if (StatisticsManager.statsObject.timesPlayed >= ratePleaRuns && !PlayerPrefsX.GetBool(ratePleaDoneKey, false))
		{
			AddTeaser(TranslationManager.GetUITranslation("teasers_rate_plea"), ColorPalette.Gamecolor.blue, label => RatePlea());
		}
	}

	/// <summary>
	/// Lays out the next teaser unless the container is full; pressing it runs onPress with the
	/// teaser's text. False when there was no room.
	/// </summary>
	bool AddTeaser(string text, ColorPalette.Gamecolor color, System.Action<TMP_Text> onPress)
	{
		if (teasers.Count >= maxTeasers)
		{
			return false;
		}
		Transform parent = container != null ? container : transform;
		GameObject go = Instantiate<GameObject>(teaserPrefab);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = firstPosition + step * teasers.Count;
		teasers.Add(go);

		foreach (SetTeaserButtonType type in go.GetComponentsInChildren<SetTeaserButtonType>(true))
		{
			type.ribbonColor = color;
		}
		foreach (GUITeaserButtonFullArea area in go.GetComponentsInChildren<GUITeaserButtonFullArea>(true))
		{
			area.ribbonColor = color;
		}
		// Enabling again lets the colour components pick up the new colour.
		go.SetActive(false);
		go.SetActive(true);

		TMP_Text label = go.GetComponentInChildren<TMP_Text>(true);
		if (label != null)
		{
			label.text = text;
		}
		go.GetComponent<Teaser>().Initialize(() => onPress(label));
		return true;
	}

	static Dictionary<string, string> Amount(int amount)
	{
		return new Dictionary<string, string> { { "amount", amount.ToString() } };
	}

	static bool AdReady()
	{
		return Advertisement.isInitialized && Advertisement.isSupported && UnityAdsInitializer.canWatchVideoAd;
	}

	void ShareHighscore(int waves)
	{
		string title = TranslationManager.GetRandomUITranslation("share_game_highscore_title");
		string msg = TranslationManager.GetRandomUITranslation("share_game_highscore_msg", new Dictionary<string, string> { { "waves", waves.ToString() } });
		UM_ShareUtility.ShareMedia(title, msg, ScreenShotManagerGame.Instance.GetGrabTexture());
		AnalyticsManager.Instance.ScorePhotoShared();
	}

	void BuyCharacter()
	{
		CharacterBank.Instance.currentPurchaseSourceLocation = CharacterBank.bpurchaseSourceLocation.gameover;
		ScenesManager.Instance.GameToSingleCardReveal();
	}

	/// <summary>
	/// A watched ad gives the run's coins once more, or with no coins a pachinko drop in videoAd mode.
	/// </summary>
	void WatchVideoAd(int coins, TMP_Text text)
	{
		SoundManager.Instance.TempMute(true);
		Advertisement.Show(UnityAdsInitializer.videoAdZone, new ShowOptions { resultCallback = result => {
			SoundManager.Instance.TempMute(false);
			if (result != ShowResult.Finished)
			{
				return;
			}
			UnityAdsInitializer.lastVideoAdWatchTime = System.DateTime.Now;
			if (coins > 0)
			{
				CoinBank.Instance.AddCoins(coins);
				AnalyticsManager.Instance.DoubleRunCoinsAdWatched();
			}
			AnalyticsManager.Instance.GameOverVideoAdWatched();
			if (coins <= 0)
			{
				PachinkoController.FORCEMODE = PachinkoController.Pachinko.videoAd;
				ScenesManager.Instance.ToPachinko();
			}
			else if (text != null)
			{
				text.text = TranslationManager.GetUITranslation("teasers_double_coins_for_run_result", Amount(coins));
			}
		} });
	}

	/// <summary>
	/// The present wait teaser offers the notification opt-in while notifications are off.
	/// </summary>
	void OfferNotifications()
	{
		if (OptionsManager.presentNotificationsEnabled)
		{
			return;
		}
		if (GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.notifications))
		{
			OptionsManager.notificationOverlayShown++;
			AnalyticsManager.Instance.NotificationOverlayShown();
		}
	}

	void RatePlea()
	{
		PlayerPrefsX.SetBool(ratePleaDoneKey, true);
		GuiOverlayWindowManager.Instance.ShowGenericPanel(0f, "rate_dialog_title", "rate_dialog_content");
	}
}
