/*
 * Offers a rewarded video that skips the current mission. Each time the object is enabled,
 * InitButton recomputes whether the button can be pressed from the ad system's readiness and a
 * shared watch permission. Pressing it mutes sound and shows the video in the shared zone. The
 * result callback restores sound; on a finished view it also stamps the shared last-watch time and
 * tells the MissionBase on the root object to skip.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GUIButtonSkipMissionVideoAd : MonoBehaviour
{
    /// <summary>
    /// Must carry a MissionBase component, which the finished-ad handler fetches from here.
    /// </summary>
    public GameObject root;
    public Button videoAdButton;
    private bool adsReady = true;
    private bool watchVideo = false;
    private static GUIButtonSkipMissionVideoAd _instance;     // for instance pattern

    #region Properties
    /// <summary>
    /// Lazily found singleton: the first access searches the loaded scene and caches the result; if
    /// none is found it returns null and searches again on the next access.
    /// </summary>
    public static GUIButtonSkipMissionVideoAd Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIButtonSkipMissionVideoAd)) as GUIButtonSkipMissionVideoAd;
            }
            return _instance;
        }
    }
    #endregion Properties

    private void OnEnable()
    {
        // unity ads
        InitButton();
    }

    #region Interface
    /// <summary>
    /// Starts from ready and lets each of the three checks only switch it off, so the button is
    /// enabled only when ads are initialized, supported and currently allowed.
    /// </summary>
    public void InitButton()
    {
        watchVideo = false;
        adsReady = true;

        if (!Advertisement.isInitialized)
        {
            adsReady = false;
        }

        if (!Advertisement.isSupported)
        {
            adsReady = false;
        }

        if (!UnityAdsInitializer.canWatchVideoAd)
        {
            adsReady = false;
        }
        
        // Checked last, so in the Windows editor the button is enabled whatever the three checks
        // above found.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // allow ads for testing
            adsReady = true;
        }

        // enabled
        if (adsReady)
        {
            videoAdButton.interactable = true;
        }
        // disabled
        else
        {
            videoAdButton.interactable = false;
        }
    }
    #endregion Interface

    //  Functions
    #region VideoAds
    //  Watch ad video
    public void WatchAdVideo()
    {
        //  Audio
        SoundManager.Instance.TempMute(true);
        //  Video
        watchVideo = true;
        // The mission is not skipped here but in the handler once the ad closes; the mute set
        // above lasts until then.
        Advertisement.Show(UnityAdsInitializer.videoAdZone, new ShowOptions { resultCallback = AdVideoResultHandler });
    }

    //  Video result handler
    private void AdVideoResultHandler(ShowResult result)
    {
        // Every result brings the sound back; only a finished ad skips the mission, skipped or
        // failed results leave it unchanged.
        SoundManager.Instance.TempMute(false);
        if (result == ShowResult.Finished)
        {
            //  set time
            UnityAdsInitializer.lastVideoAdWatchTime = System.DateTime.Now;

            root.GetComponent<MissionBase>().SkipMission();
        }
    }
    #endregion VideoAds
}
