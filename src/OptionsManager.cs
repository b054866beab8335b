/*
 * Static settings and progress values kept in player prefs through PlayerPrefsX, one property per
 * key. Each getter reads the stored value with a fixed default. Each setter writes only when the
 * new value differs from what the getter returns, so assigning an unchanged value causes no write.
 * Because nothing is cached in fields, values survive between sessions and every read goes to
 * storage. Two setters have side effects: notifications are scheduled or cancelled, and shadows
 * are reapplied.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class OptionsManager
{
	/// <summary>
	/// The properties below repeat these strings as literals rather than using the constants, so a
	/// key changed here must also be changed in its property.
	/// </summary>
	public const string presentNotificationsOnPrefsKey = "options.presentNotifications";
	public const string shadowsEnabledPrefsKey = "options.shadowsEnabled";
	public const string musicEnabledPrefsKey = "options.musicEnabled";
	public const string soundEnabledPrefsKey = "options.soundEnabled";
    public const string bloodEnabledPrefsKey = "options.bloodEnabled";
    public const string tipsEnabledPrefsKey = "options.tipsEnabled";
    public const string presentNotificationsOverlayShownPrefsKey = "options.presentOverlaysShown";
    public const string everyplayEnabledPrefsKey = "options.everyplayEnabled";
    public const string fullRunCaptureEnabledPrefsKey = "options.fullRunCaptureEnabled";
    public const string facecamEnabledPrefsKey = "options.facecamEnabled";
    public const string presentTipShownPrefsKey = "tutorial.presentTipShown";
	public const string swipeTutorialShownPrefsKey = "tutorial.swipeTutorialShown";
	public const string vehiclesTutorialShownPrefsKey = "tutorial.vehiclesTutorialShown";
	public const string collectionVisitedPrefsKey = "onboarding.collectionVisited";
	public const string playersChangedShownPrefsKey = "onboarding.playersChangedShown";
	public const string modeChangedShownPrefsKey = "onboarding.modeChangedShown";
	public const string skillTutorialPlayedPrefsKey = "onboarding.skillTutorial";
	public const string anyCoinCardRevealedPrefsKey = "onboarding.cardRevealed";
    public const string googlePlayServicesInitTriesOnLoadKey = "options.googlePlayServicesInit";
    public const string useContinuePrefsKey = "debug.useContinue";
	public const string max4PlayersOnMobileKey = "options.max4Players";
	public const string showGameModesKey = "options.showGameModes";
	public const string videosWatchedKey = "options.videosWatched";
	public const string coinchinkoSharedKey = "stats.coinchinkoShared";
	public const string scoreSharedKey = "stats.scoreShared";
    public const string pachinkoDropsKey = "stats.pachinkoDrops";
	public const string showXPSequenceKey = "options.showXPSequence";
	
	/// <summary>
	/// Defaults to false.
	/// </summary>
	public static bool showXPSequence
	{
		get
		{
			return PlayerPrefsX.GetBool("options.showXPSequence", false);
		}
		set
		{
			// The comparison goes through the getter, so the default applies: assigning false
			// while nothing is stored writes nothing.
			if (value != OptionsManager.showXPSequence)
			{
				PlayerPrefsX.SetBool("options.showXPSequence", value);
			}
		}
	}
	
    /// <summary>
    /// Counter with a default of 0; an increment reads the stored value and writes it back.
    /// </summary>
    public static int pachinkoDrops
	{
		get
		{
			return PlayerPrefsX.GetInt("stats.pachinkoDrops", 0);
		}
		set
		{
			if (value != OptionsManager.pachinkoDrops)
			{
				PlayerPrefsX.SetInt("stats.pachinkoDrops", value);
			}
		}
	}
	
	/// <summary>
	/// Share counter, default 0.
	/// </summary>
	public static int coinchinkoShared
	{
		get
		{
			return PlayerPrefsX.GetInt("stats.coinchinkoShared", 0);
		}
		set
		{
			if (value != OptionsManager.coinchinkoShared)
			{
				PlayerPrefsX.SetInt("stats.coinchinkoShared", value);
			}
		}
	}
	
	/// <summary>
	/// Share counter, default 0.
	/// </summary>
	public static int scoreShared
	{
		get
		{
			return PlayerPrefsX.GetInt("stats.scoreShared", 0);
		}
		set
		{
			if (value != OptionsManager.scoreShared)
			{
				PlayerPrefsX.SetInt("stats.scoreShared", value);
			}
		}
	}

    /// <summary>
    /// Counter, default 0.
    /// </summary>
    public static int videosWatched
    {
        get
        {
            return PlayerPrefsX.GetInt("options.videosWatched", 0);
        }
        set
        {
            if (value != OptionsManager.videosWatched)
            {
                PlayerPrefsX.SetInt("options.videosWatched", value);
            }
        }
    }
	
	/// <summary>
	/// The default depends on the platform: off on touch devices, on elsewhere, and a saved value
	/// overrides either. Assigning the platform default while nothing is stored writes nothing, so
	/// the value keeps following the platform.
	/// </summary>
	public static bool showGameModes
	{
		get
		{
			bool defaultValue;
			if (Persistence.TOUCHDEVICE)
			{
				defaultValue = false;
			}
			else
			{
				defaultValue = true;
			}
			return PlayerPrefsX.GetBool("options.showGameModes", defaultValue);
		}
		set
		{
			if (value != OptionsManager.showGameModes)
			{
				PlayerPrefsX.SetBool("options.showGameModes", value);
			}
		}
	}

	/// <summary>
	/// Defaults to true.
	/// </summary>
	public static bool max4PlayersOnMobile
	{
		get
		{
			return PlayerPrefsX.GetBool("options.max4Players", true);
		}
		set
		{
			if (value != OptionsManager.max4PlayersOnMobile)
			{
				PlayerPrefsX.SetBool("options.max4Players", value);
			}
		}
	}

	/// <summary>
	/// Set by the skill tutorial when it ends; the tutorial's Awake reads it to remove itself in
	/// later sessions.
	/// </summary>
	public static bool skillTutorialPlayed
	{
		get
		{
			return PlayerPrefsX.GetBool("onboarding.skillTutorial", false);
		}
		set
		{
			if (value != OptionsManager.skillTutorialPlayed)
			{
				PlayerPrefsX.SetBool("onboarding.skillTutorial", value);
			}
		}
	}

	/// <summary>
	/// Onboarding flag, default false.
	/// </summary>
	public static bool modeChangedShown
	{
		get
		{
			return PlayerPrefsX.GetBool("onboarding.modeChangedShown", false);
		}
		set
		{
			if (value != OptionsManager.modeChangedShown)
			{
				PlayerPrefsX.SetBool("onboarding.modeChangedShown", value);
			}
		}
	}

	/// <summary>
	/// Onboarding flag, default false.
	/// </summary>
	public static bool playersChangedShown
	{
		get
		{
			return PlayerPrefsX.GetBool("onboarding.playersChangedShown", false);
		}
		set
		{
			if (value != OptionsManager.playersChangedShown)
			{
				PlayerPrefsX.SetBool("onboarding.playersChangedShown", value);
			}
		}
	}

	/// <summary>
	/// Onboarding flag, default false.
	/// </summary>
	public static bool collectionVisited
	{
		get
		{
			return PlayerPrefsX.GetBool("onboarding.collectionVisited", false);
		}
		set
		{
			if (value != OptionsManager.collectionVisited)
			{
				PlayerPrefsX.SetBool("onboarding.collectionVisited", value);
			}
		}
	}

	/// <summary>
	/// Defaults to true and is stored under a debug key.
	/// </summary>
	public static bool useContinue {
		get {
            return PlayerPrefsX.GetBool("debug.useContinue", true);
		} 
		set 
		{
			if (value != OptionsManager.useContinue)
			{
				PlayerPrefsX.SetBool("debug.useContinue", value);
			}
		}
	}
    
    /// <summary>
    /// Connection attempt counter, stored under the googlePlayServicesInit key, default 0.
    /// </summary>
    public static int gameServicesConnectionTries
    {
        get
        {
            return PlayerPrefsX.GetInt("options.googlePlayServicesInit", 0);
        } 
        set 
        {
            if (value != OptionsManager.gameServicesConnectionTries)
            {
                PlayerPrefsX.SetInt("options.googlePlayServicesInit", value);
            }
        }
    }

	/// <summary>
	/// Onboarding flag, default false.
	/// </summary>
	public static bool anyCoinCardRevealed
	{
		get
		{
			return PlayerPrefsX.GetBool("onboarding.cardRevealed", false);
		}
		set
		{
			if (value != OptionsManager.anyCoinCardRevealed)
			{
				PlayerPrefsX.SetBool("onboarding.cardRevealed", value);
			}
		}
	}
	
	/// <summary>
	/// Count kept as an int, default 0.
	/// </summary>
	public static int notificationOverlayShown
	{
		get
		{
			return PlayerPrefsX.GetInt("options.presentOverlaysShown", 0);
		}
		set
		{
			if (value != OptionsManager.notificationOverlayShown)
			{
				PlayerPrefsX.SetInt("options.presentOverlaysShown", value);
			}
		}
	}

	/// <summary>
	/// Tutorial count, default 0.
	/// </summary>
	public static int vehiclesTutorialShown
	{
		get
		{
			return PlayerPrefsX.GetInt("tutorial.vehiclesTutorialShown", 0);
		}
		set
		{
			if (value != OptionsManager.vehiclesTutorialShown)
			{
				PlayerPrefsX.SetInt("tutorial.vehiclesTutorialShown", value);
			}
		}
	}
	
	/// <summary>
	/// Tutorial count, default 0.
	/// </summary>
	public static int swipeTutorialShown
	{
		get
		{
			return PlayerPrefsX.GetInt("tutorial.swipeTutorialShown", 0);
		}
		set
		{
			if (value != OptionsManager.swipeTutorialShown)
			{
				PlayerPrefsX.SetInt("tutorial.swipeTutorialShown", value);
			}
		}
	}
	
	/// <summary>
	/// Tutorial count, default 0.
	/// </summary>
	public static int presentTipShown
	{
		get
		{
			return PlayerPrefsX.GetInt("tutorial.presentTipShown", 0);
		}
		set
		{
			if (value != OptionsManager.presentTipShown)
			{
				PlayerPrefsX.SetInt("tutorial.presentTipShown", value);
			}
		}
	}
	
	/// <summary>
	/// Capture option, default false.
	/// </summary>
	public static bool everyplayEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool("options.everyplayEnabled", false);
		}
		set
		{
			if (value != OptionsManager.everyplayEnabled)
			{
				PlayerPrefsX.SetBool("options.everyplayEnabled", value);
			}
		}
	}

    /// <summary>
    /// Capture option, default false.
    /// </summary>
    public static bool faceCamEnabled
    {
        get
        {
            return PlayerPrefsX.GetBool("options.facecamEnabled", false);
        }
        set
        {
            if (value != OptionsManager.faceCamEnabled)
            {
                PlayerPrefsX.SetBool("options.facecamEnabled", value);
            }
        }
    }

    
	/// <summary>
	/// Capture option, default false.
	/// </summary>
	public static bool fullRunCaptureEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool("options.fullRunCaptureEnabled", false);
		}
		set
		{
			if (value != OptionsManager.fullRunCaptureEnabled)
			{
				PlayerPrefsX.SetBool("options.fullRunCaptureEnabled", value);
			}
		}
	}
	
	/// <summary>
	/// Defaults to true; the skill tutorial sets it to true when it starts.
	/// </summary>
	public static bool tipsEnabled
	{
		get
		{
            return PlayerPrefsX.GetBool("options.tipsEnabled", true);
		}
		set
		{
			if (value != OptionsManager.tipsEnabled)
			{
				PlayerPrefsX.SetBool("options.tipsEnabled", value);
			}
		}
	}

	/// <summary>
	/// Defaults to true.
	/// </summary>
	public static bool bloodEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool("options.bloodEnabled", true);
		}
		set
		{
			if (value != OptionsManager.bloodEnabled)
			{
				PlayerPrefsX.SetBool("options.bloodEnabled", value);
			}
		}
	}

	/// <summary>
	/// Defaults to false; the value is saved before notifications are scheduled or cancelled.
	/// </summary>
	public static bool presentNotificationsEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool("options.presentNotifications", false);
		}
		set
		{
			if (value != OptionsManager.presentNotificationsEnabled)
			{
				PlayerPrefsX.SetBool("options.presentNotifications", value);
				// Scheduling or cancelling happens only on an actual change, so assigning the
				// current value again does not reschedule.
				if (value)
				{
					NotificationManager.SchedulePresentNotifications(true);
				}
				else
				{
					NotificationManager.CancelPresentNotifications();
				}
			}
		}
	}
	
	/// <summary>
	/// Defaults to true.
	/// </summary>
	public static bool soundEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool("options.soundEnabled", true);
		}
		set
		{
			if (value != OptionsManager.soundEnabled)
			{
				PlayerPrefsX.SetBool("options.soundEnabled", value);
			}
		}
	}
	
	/// <summary>
	/// Defaults to true.
	/// </summary>
	public static bool shadowsEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool("options.shadowsEnabled", true);
		}
		set
		{
			// The new value is saved before SetShadows, which reads it from the prefs.
			if (value != OptionsManager.shadowsEnabled)
			{
				PlayerPrefsX.SetBool("options.shadowsEnabled", value);
				ShadowManager.Instance.SetShadows();
			}
		}
	}
	
	/// <summary>
	/// Defaults to true.
	/// </summary>
	public static bool musicEnabled
	{
		get
		{
			return PlayerPrefsX.GetBool("options.musicEnabled", true);
		}
		set
		{
			if (value != OptionsManager.musicEnabled)
			{
				PlayerPrefsX.SetBool("options.musicEnabled", value);
			}
		}
	}
}
