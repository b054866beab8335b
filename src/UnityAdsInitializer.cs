using UnityEngine;
using UnityEngine.Advertisements;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class UnityAdsInitializer : MonoBehaviour
{

    [UnityEngine.Tooltip("The zone id of the ad to show. (Probably the integration id.)")]
    public static string videoAdZone = "rewardedVideo";

    private const string lastVideoAdWatchTicksPrefsKey = "videoAds.lastWatchTime";

    #region Unity lifecycle

    public bool testMode = false;

    [SerializeField] private string androidGameId = "YOUR_ANDROID_GAME_ID";
    [SerializeField] private string iosGameId = "YOUR_IOS_GAME_ID";

    void Start()
    {
        string gameId = null;
#if UNITY_ANDROID
            gameId = androidGameId;
#elif UNITY_IOS
            gameId = iosGameId;
#endif
        if (Advertisement.isSupported && !Advertisement.isInitialized)
        {
            Advertisement.Initialize(gameId, testMode);
        }
    }

    /// <summary>
    /// The UTC time of last completed watch of a video ad.
    /// </summary>
    /// <value>The time of last completed video ad watch.</value>
    public static System.DateTime lastVideoAdWatchTime
    {
        get
        {
            return new System.DateTime(PlayerPrefsX.GetLong(lastVideoAdWatchTicksPrefsKey, 0L));
        }

        set
        {
            PlayerPrefsX.SetLong(lastVideoAdWatchTicksPrefsKey, value.Ticks);
        }
    }

    public static bool canWatchVideoAd{
        get{
            return Advertisement.IsReady(videoAdZone);
        }
    }

    #endregion
}
