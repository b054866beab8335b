/*
 * Sends Unity Analytics custom events for sessions, ads, game overs, characters, notifications,
 * sharing, tutorials, power-ups, social actions and purchases. Most public methods follow the same
 * path. NewDict replaces the shared statsDict, AddDefaults can append common player statistics,
 * the method adds its own values read from static game managers, and then it hands the dictionary
 * to Analytics.CustomEvent. statsDict is one field that each call overwrites, so a payload is
 * built and sent within a single method call. The sessionStarted flag lets only the first
 * session-start call send an event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;
using SA.Common.Pattern;

public class AnalyticsManager : MonoBehaviour
{
    private static AnalyticsManager _instance;
    /// <summary>
    /// Looks up the first active AnalyticsManager in the scene on first use and caches it. The
    /// result is null if none exists.
    /// </summary>
    public static AnalyticsManager Instance
    {
        get
        {
            if (_instance == null)
            {       
                _instance = FindObjectOfType(typeof(AnalyticsManager)) as AnalyticsManager;
            }
            
            return _instance;
        }
    }

    /// <summary>
    /// Set by SessionStartSend and never cleared here, so each component sends at most one
    /// session-start event.
    /// </summary>
    bool sessionStarted;
    string sessionEvent;
    Dictionary <string, object> statsDict;
    string whereFrom;

    /// <summary>
    /// Uses Dictionary.Add, so NewDict must run first or statsDict is null. It must also run only
    /// once per dictionary, because a second call throws ArgumentException on the duplicate
    /// "playtime" key. Callers must not add any of these six keys themselves.
    /// </summary>
    public void AddDefaults()
    {
        // adding always useful data
        statsDict.Add("playtime", StatisticsManager.statsObject.totalTimePlayedSeconds);
        statsDict.Add("games_session", StatisticsManager.totalGamesStartedThisSession);
        statsDict.Add("games_total", StatisticsManager.statsObject.timesPlayed);
        statsDict.Add("sessions_started", StatisticsManager.statsObject.totalSessions);
        statsDict.Add("total_uniqu_chars", CharacterClassData.Instance.totalUniqueCharacters);
        statsDict.Add("classes_purchased", CharacterClassData.Instance.purchasedClasses);
    }
    /// <summary>
    /// NewDict(true) gives the same contents as NewDict(false) followed by AddDefaults. The
    /// Continue methods use the second form so their own key is added first.
    /// </summary>
    void NewDict(bool addDefaults)
    {
        statsDict = new Dictionary<string, object>();

        if (addDefaults)
        {
            AddDefaults();
        }

    }

    public void DoubleRunCoinsAdTeaserShown()
    {
        NewDict(false);
        // The value is a string with the label fused to the number. For example, 40 coins are sent
        // as "coins_earned40".
        statsDict.Add("coins_earned", "coins_earned" + StatisticsManager.perRunCoinsCollected);
        Analytics.CustomEvent("double_coins_teaser_shown", statsDict);
    }
    public void DoubleRunCoinsAdWatched()
    {
        NewDict(false);
        statsDict.Add("coins_earned", "coins_earned" + StatisticsManager.perRunCoinsCollected);
        Analytics.CustomEvent("double_coins_videoAd_watched", statsDict);
    }

    public void NotificationSessionStart()
    {
        SessionStartSend(true);
    }
    public void SessionStart()
    {
        SessionStartSend(false);
    }
    void SessionStartSend(bool fromNotification)
    {
        // A second call, from either entry point, returns here without sending anything.
        if (sessionStarted) return;
        sessionStarted = true;

        if (fromNotification)
        {
            sessionEvent = "session_start_notification";
        }
        else
        {
            sessionEvent = "session_start_regular";
        }

        NewDict(true);
        statsDict.Add("notifications_opened", OptionsManager.presentTipShown);
        statsDict.Add("version", VersionStore.Instance.bundleVersion);

        Analytics.CustomEvent(sessionEvent, statsDict);
    }

    #region continue

    public void ContinueSkip()
    {
        NewDict(false);
        // Sent as a labelled string, so a wavesBeaten of 7 becomes "waves_jumped_7".
        // ContinueVideoAd sends the raw number under the same key.
        statsDict.Add("waves_jumped", "waves_jumped_" + Control.Instance.wavesBeaten);
        AddDefaults();

        Analytics.CustomEvent("continue_event_skip", statsDict);
    }

    public void ContinueButtonSkip()
    {
        NewDict(false);
        statsDict.Add("waves_jumped", "waves_jumped_" + Control.Instance.wavesBeaten);
        AddDefaults();

        Analytics.CustomEvent("continue_event_buttonskip", statsDict);
    }

    public void ContinueCoins()
    {
        NewDict(false);
        statsDict.Add("waves_jumped", "waves_jumped_" + Control.Instance.wavesBeaten);
        AddDefaults();

        Analytics.CustomEvent("continue_event_coins", statsDict);
    }

    public void ContinueVideoAd()
    {
        // VideoWatched increments videosWatched and sends its own event first, so
        // videos_watched_total below already counts this video. VideoWatched also replaces
        // statsDict, which is why a fresh dictionary is started next.
        VideoWatched("continue");

        NewDict(false);
        statsDict.Add("videos_watched_total", OptionsManager.videosWatched);
        statsDict.Add("waves_jumped", Control.Instance.wavesBeaten);
        AddDefaults();

        Analytics.CustomEvent("continue_event_video", statsDict);
    }
    #endregion



    public void GameOver()
    {
        NewDict(false);
        statsDict.Add("games_played_string", "games_played_" + StatisticsManager.statsObject.timesPlayed);
        // Takes the wave count from Persistence.wavesBeatenLastRun, not from Control as the
        // continue events do.
        statsDict.Add("waves_jumped", Persistence.wavesBeatenLastRun);
        statsDict.Add("coins_collected", StatisticsManager.perRunCoinsCollected);
        
        if (Control.Instance.lastPlayer != null)
        {
            // Joins the first two avt entries with a colon. For example, entries 3 and 5 give
            // "3:5".
            statsDict.Add("last_character_standing", Control.Instance.lastPlayer.GetComponent<PlayerIdentifier>().avt[0].ToString() + ":" + Control.Instance.lastPlayer.GetComponent<PlayerIdentifier>().avt[1].ToString());
        }
        else
        {
            statsDict.Add("last_character_standing", "error");
        }
        AddDefaults();

        Analytics.CustomEvent("game_over", statsDict);
    }

    public void VideoWatched(string whichKind)
    {
        // The counter is incremented before the payload is built, so the first video reports a
        // total of 1.
        OptionsManager.videosWatched +=1;

        NewDict(false);
        statsDict.Add("video_type", whichKind);
        statsDict.Add("videos_watched_total", OptionsManager.videosWatched);
        AddDefaults();

        Analytics.CustomEvent("rewarded_video_watched", statsDict);
    }

    #region characters

    public void CardForCoinsSend()
    {
        whereFrom = CharacterBank.Instance.currentPurchaseSourceLocation.ToString();
        NewDict(false);
        statsDict.Add("purchase_location", whereFrom);
        // For example, a totalCharacters of 10 is sent as "character8".
        statsDict.Add("new_character", "character" + (CharacterClassData.Instance.totalCharacters-2));
        AddDefaults();

        Analytics.CustomEvent("character_purchase_coins", statsDict);
    }

    public void DuplicateTradeIn()
    {
        NewDict(true);

        Analytics.CustomEvent("duplicate_traded_in", statsDict);
    }

    public void GameOverVideoAdWatched()
    {
        VideoWatched("gameover");
    }
    #endregion

    #region notifications

    public void NotificationOverlayShown()
    {
        NewDict(true);
        statsDict.Add("action", "window_shown");
        statsDict.Add("times_overlay_shown", OptionsManager.notificationOverlayShown);

        Analytics.CustomEvent("notification_event", statsDict);
    }
    public void NotificationOverlayConfirmed()
    {
        NewDict(true);
        statsDict.Add("action", "notification_activated");
        statsDict.Add("times_overlay_shown", OptionsManager.notificationOverlayShown);

        Analytics.CustomEvent("notification_event", statsDict);
    }

    public void NotificationOptionsToggle()
    {
        NewDict(true);

        if (OptionsManager.presentNotificationsEnabled)
        {
            statsDict.Add("action", "notification_toggle_enabled");
        }
        else
        {
            statsDict.Add("action", "notification_toggle_disabled");
        }
        statsDict.Add("times_overlay_shown", OptionsManager.notificationOverlayShown);

        Analytics.CustomEvent("notification_event", statsDict);
    }

    #endregion


    #region score_and_pachinko
    public void ScorePhotoShared()
    {
        // Incremented before sending, so the first share reports 1.
        OptionsManager.scoreShared ++;
        NewDict(true);
        statsDict.Add("waves_beaten", "wave" + Control.Instance.wavesBeaten);
        statsDict.Add("total_times_shared", OptionsManager.scoreShared);

        Analytics.CustomEvent("score_photo_shared", statsDict);        
    }
    public void PachinkoPhotoShared()
    {
        // Reports coinchinkoShared, under the same event name as a score share.
        OptionsManager.coinchinkoShared ++;
        NewDict(true);
        statsDict.Add("waves_beaten", "wave" + Control.Instance.wavesBeaten);
        statsDict.Add("total_times_shared", OptionsManager.coinchinkoShared);

        Analytics.CustomEvent("score_photo_shared", statsDict);        
    }
    public void PachinkoDone(int howMuch, bool paidDrop)
    {
        OptionsManager.pachinkoDrops ++;

        NewDict(true);
        // The coin count comes from GUIPachinko.pachinkoCoinsEarned, and paidDrop is sent as the
        // text "True" or "False".
        statsDict.Add("coins_received", GUIPachinko.pachinkoCoinsEarned);
        statsDict.Add("paids_drop", paidDrop.ToString());
        statsDict.Add("pachinko_drop_type", PachinkoController.FORCEMODE.ToString());

        Analytics.CustomEvent("pachinko_drop", statsDict);
    }

    #endregion

    #region onBoarding
    public void MidOnboarding()
    {
        // The basic onboarding events send an empty dictionary, while the power tutorial events
        // carry the default statistics.
        NewDict(false);

        Analytics.CustomEvent("on_boarding_basic_mid", statsDict);               
    }
    public void StartOnboarding()
    {
        NewDict(false);

        Analytics.CustomEvent("on_boarding_basic_start", statsDict);        
    }
    public void EndOnboarding()
    {
        NewDict(false);

        Analytics.CustomEvent("on_boarding_basic_end", statsDict);        
    }
    public void StartPowerTutorial()
    {
        NewDict(true);

        Analytics.CustomEvent("on_boarding_power_start", statsDict);        
    }
    public void EndPowerTutorial()
    {
        NewDict(true);

        Analytics.CustomEvent("on_boarding_power_end", statsDict);        
    }
    public void FailedPowerTutorial()
    {
        NewDict(true);

        Analytics.CustomEvent("on_boarding_power_fail", statsDict);        
    }
    public void MidPowerTutorial(int actionsLeft)
    {
        NewDict(true);
        statsDict.Add("step", "action_triggered_power");
        // For example, 3 actions left is sent as "actions_left_3".
        statsDict.Add("actions_left", "actions_left_" + actionsLeft);

        Analytics.CustomEvent("on_boarding", statsDict);        
    }
    #endregion

    #region powerups
    public void PowerUpOverlayOpen()
    {
        NewDict(true);

        Analytics.CustomEvent("powerup_overlay_open", statsDict);        
    }
    /// <summary>
    /// Discard and use share the event name "powerup_card_action" and differ only by which key they
    /// carry.
    /// </summary>
    public void PowerupDiscard(PowerupManager.PowerUpType pType)
    {
        NewDict(true);
        statsDict.Add("discard_powerup", pType.ToString());

        Analytics.CustomEvent("powerup_card_action", statsDict);        
    }
    public void PowerupUse(PowerupManager.PowerUpType pType)       
    {
        NewDict(true);
        statsDict.Add("use_powerup", pType.ToString());

        Analytics.CustomEvent("powerup_card_action", statsDict);        
    }

    #endregion

    #region social
    /// <summary>
    /// All three social events use the name "social", and the "type" value tells them apart.
    /// </summary>
    public void ShowLeaderboard()
    {
            NewDict(true);
            statsDict.Add("type", "show_leaderboard");

            Analytics.CustomEvent("social", statsDict);
    }
    public void ShowAchievements()
    {
            NewDict(true);
            statsDict.Add("type", "show_achievements");

            Analytics.CustomEvent("social", statsDict);
    }
    public void ConnectGameServices()
    {
            NewDict(true);
            statsDict.Add("type", "connect");

            Analytics.CustomEvent("social", statsDict);
    }

    public void UnlockAchievement(string whichAchievement)
    {
        // Sends no analytics event. It only forwards the achievement ID to the
        // UM_GameServiceManager singleton.
        Singleton<UM_GameServiceManager>.Instance.UnlockAchievement(whichAchievement);
    }


    #region IAP

    public void IAPEvent(string currency, decimal amount, string itemID)
    {
        NewDict(false);
        statsDict.Add("currency", currency);
        statsDict.Add("amount", amount);
        statsDict.Add("itemID", itemID);
        // Logs the value CustomEvent returns, then reports the same purchase separately through
        // Analytics.Transaction.
        Debug.Log(Analytics.CustomEvent("IAP", statsDict));
        Analytics.Transaction(itemID, amount, currency);
    }



    #endregion

    #endregion
}
