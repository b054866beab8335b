/*
 * Runs a continue offer. StartContinue rewinds and replays the tweens under this object and the
 * skull animation, and enables the video button only when ads are initialized, supported and
 * allowed. A finished video records the watch time, reports to analytics and continues through
 * Control. ContinueTimeOut skips the continue unless a finished video already set watchVideo.
 * EndContinue hides the object, pauses the skull and replays the tweens with the closing argument.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class GUIContinueDone : MonoBehaviour
{
    public Button videoAdButton;
    public DG.Tweening.DOTweenAnimation skullAni;

    private bool adsReady = true;
    private bool watchVideo = false;

    private static GUIContinueDone _instance;    

    #region Properties
    /// <summary>
    /// Lazily found singleton: the first access searches the scene and caches the result; a null
    /// result is searched for again on the next access.
    /// </summary>
    public static GUIContinueDone Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIContinueDone)) as GUIContinueDone;
            }
            return _instance;
        }
    }
    #endregion Properties

    #region Unity
    private void Start()
    {

    }
    #endregion Unity

    #region Interface
    /// <summary>
    /// Call each time the offer opens: both flags are reset, so a finished video from an earlier
    /// offer can't block this offer's time-out.
    /// </summary>
    public void StartContinue()
    {
        watchVideo = false;
        adsReady = true;

        // Sends DORewind with the "continue" argument, then DORestart(false), to this object and
        // its children; DontRequireReceiver lets objects without such a method pass silently.
        BroadcastMessage("DORewind", "continue", SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);

        // The skull tween is restarted directly as well; EndContinue pauses it again.
        skullAni.DORestart(false);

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

    #region Functions
    #region VideoAds
    //  Watch ad video
    public void WatchAdVideo()
    {
        //  Audio
        SoundManager.Instance.TempMute(true);
        //  Video
        watchVideo = true;
        Advertisement.Show(UnityAdsInitializer.videoAdZone, new ShowOptions { resultCallback = AdVideoResultHandler });
    }

    //  Video result handler
    private void AdVideoResultHandler(ShowResult result)
    {
        // Every result brings the sound back; only a finished ad continues the run, other results
        // leave the offer to the time-out.
        SoundManager.Instance.TempMute(false);
        // Holds true only for a finished result, so after a skipped or failed ad a later
        // ContinueTimeOut still skips the continue.
        watchVideo = result == ShowResult.Finished;
        if (result == ShowResult.Finished)
        {
            //  set time
            UnityAdsInitializer.lastVideoAdWatchTime = DateTime.Now;

            // for analytics
            AnalyticsManager.Instance.ContinueVideoAd();

            Control.Instance.DoContinue();
        }
    }

    public void EndContinue()
    {
        gameObject.SetActive(false);
        // The time-out belongs to the open offer: it ends with it.
        skullAni.DOPause();
        // Passes "endContinue" where StartContinue passes "continue".
        BroadcastMessage("DORewind", "endContinue", SendMessageOptions.DontRequireReceiver);
        BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// watchVideo is set only by a finished video and is reset by StartContinue, so this skips the
    /// continue unless this offer already continued through the ad.
    /// </summary>
    public void ContinueTimeOut()
    {
        // could be closed by ad-video already
        if (watchVideo == true)
        {
            return;
        }

        Control.Instance.SkipContinue();
    }
    #endregion VideoAds
    #endregion Functions
}
