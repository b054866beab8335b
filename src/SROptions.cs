/*
 * A debug options surface whose public properties and methods each forward to a game manager
 * singleton or static flag. Getters read live game state from those managers, so nothing is stored
 * here. Most boolean setters log the requested value through OnValueChanged and then flip the
 * underlying state, ignoring the value itself. Parameterless methods run one-shot debug actions
 * such as unlocking waves or adding coins. One shared instance is exposed through Current, and
 * PropertyChanged lets listeners be told when a named property changes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SA.Common.Pattern;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using SRF;
using UnityEngine;

/// <summary>
/// Handler for PropertyChanged; it receives the shared options instance and the property's name as
/// a plain string.
/// </summary>
public delegate void SROptionsPropertyChanged(SROptions sender, string property);

public class SROptions
{
    private int _testInt;

    /// <summary>
    /// Stores a minimum and maximum for a numeric property; this class only holds the two values
    /// and does not enforce them.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class NumberRangeAttribute : Attribute
    {
        public readonly double Max;
        public readonly double Min;

        public NumberRangeAttribute(double min, double max)
        {
            Min = min;
            Max = max;
        }
    }

    /// <summary>
    /// Stores a step size for a numeric property as a double.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class IncrementAttribute : Attribute
    {
        public readonly double Increment;

        public IncrementAttribute(double increment)
        {
            Increment = increment;
        }
    }

    /// <summary>
    /// Stores an integer priority for ordering a method or property; nothing in this class reads
    /// it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class SortAttribute : Attribute
    {
        public readonly int SortPriority;

        public SortAttribute(int priority)
        {
            SortPriority = priority;
        }
    }

    /// <summary>
    /// Stores a label for a method or property in place of its member name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DisplayNameAttribute : Attribute
    {
        public readonly string Name;

        public DisplayNameAttribute(string name)
        {
            Name = name;
        }
    }

    /// <summary>
    /// Created once during type initialization, so every caller of Current and every
    /// PropertyChanged subscriber shares this one object.
    /// </summary>
    private static readonly SROptions _current = new SROptions();

    public static SROptions Current
    {
        get { return _current; }
    }

    public event SROptionsPropertyChanged PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged only when at least one handler is attached; the setters below log
    /// through OnValueChanged and do not call this.
    /// </summary>
    public void OnPropertyChanged(string propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, propertyName);
    }

	#region System Options

    [Category("Options.System")]
    public bool Sound
    {
        get { return SoundManager.GLOBALSOUND; }
        // Logs first, then asks SoundManager to toggle; the getter then reflects whatever
        // SoundManager.GLOBALSOUND holds afterwards.
        set
        {
            OnValueChanged ("Sound", value);
			SoundManager.Instance.ToggleGlobalSound ();
        }
    }

    [Category("Options.System")]
    public bool Music
    {
		get { 
			return OptionsManager.musicEnabled; 
		}
        // The getter reads OptionsManager.musicEnabled, but the setter does not write it directly
        // and delegates the change to MusicManager.ToggleMusic.
        set
        {
            OnValueChanged("Music", value);
			MusicManager.Instance.ToggleMusic();
        }
    }

    [Category("Options.System")]
    public bool Shadows
    {
		get { 
			return OptionsManager.shadowsEnabled; 
		}
        set
        {
            OnValueChanged("Shadows", value);
			ShadowManager.Instance.DoToggleShadows();
        }
    }

    [Category("Options.System")]
    public bool Notifications
    {
		get { 
			return OptionsManager.presentNotificationsEnabled; 
		}
        // Inverts the flag instead of assigning value, so writing true while it is already true
        // turns notifications off.
        set
        {
            OnValueChanged("Notifications", value);
			OptionsManager.presentNotificationsEnabled = !OptionsManager.presentNotificationsEnabled;
        }
    }

    [Category("Options.System")]
    public void DeletePrefs()
    {
		CHEATER.Instance.DeletePrefs ();
    }

    [Category("Options.System")]
    public bool TutorialPlayed
    {
		get { 
			return OptionsManager.skillTutorialPlayed; 
		}
        set
        {
            OnValueChanged("TutorialPlayed", value);
			OptionsManager.skillTutorialPlayed = !OptionsManager.skillTutorialPlayed;
        }
    }


	#endregion

	#region Game Options

	[Category("Options.Game")]
	public bool showGameModes
	{
		get { 
			return OptionsManager.showGameModes; 
		}
		set
		{
			OnValueChanged("showGameModes", value);
			OptionsManager.showGameModes = !OptionsManager.showGameModes;
		}
	}

	[Category("Options.Game")]
	public bool max4PlayersOnMobile
	{
		get { 
			return OptionsManager.max4PlayersOnMobile; 
		}
		set
		{
			OnValueChanged("max4PlayersOnMobile", value);
			OptionsManager.max4PlayersOnMobile = !OptionsManager.max4PlayersOnMobile;
		}
	}

	/// <summary>
	/// State is read from Persistence.JUMPPADS while the change goes through CHEATER, so the two
	/// must stay linked for the getter to show the new state.
	/// </summary>
	[Category("Options.Game")]
	public bool JumpPads
	{
		get { 
			return Persistence.JUMPPADS; 
		}
		set
		{
			OnValueChanged("JumpPads", value);
			CHEATER.Instance.ToggleJumpPads();
		}
	}

	[Category("Options.Game")]
	public bool UseContinue
	{
		get { 
			return OptionsManager.useContinue; 
		}
		set
		{
			OnValueChanged("UseContinue", value);
			CHEATER.Instance.ToggleUseContinue();
		}
	}

	[Category("Options.Game")]
	public bool ShowXpSequence
	{
		get { 
			return OptionsManager.showXPSequence; 
		}
		set
		{
			OnValueChanged("ShowXpSequence", value);
			CHEATER.Instance.ToggleShowXPSequence();
		}
	}

	#endregion

    #region Debug

    [Category("Debug")]
    public bool FFTesting
    {
		get { 
			return Persistence.FASTFFORWARDTESTING; 
		}
        set
        {
            OnValueChanged("FFTesting", value);
			Persistence.Instance.ToggleFFTesting();
        }
    }

    [Category("Debug")]
    public bool ForceTouch
    {
        // Reads a static flag on CHEATER, and the setter toggles it through the CHEATER instance;
        // the same pattern holds for SlowMo, HideGui and the cheat flags below.
        get { return CHEATER.FORCETOUCH; }
        set
        {
            OnValueChanged("ForceTouch", value);
			CHEATER.Instance.ToggleForceTouch();
        }
    }

    [Category("Debug")]
    public bool SlowMo
    {
        get { return CHEATER.SLOWMO; }
        set
        {
            OnValueChanged("SlowMo", value);
			CHEATER.Instance.ToggleSlowMo();
        }
    }

    [Category("Debug")]
    public bool HideGui
    {
        get { return CHEATER.HIDEGUI; }
        set
        {
            OnValueChanged("HideGui", value);
			CHEATER.Instance.ToggleGui();
        }
    }

    /// <summary>
    /// Passes the reset straight to UM_GameServiceManager's instance.
    /// </summary>
    [Category("Debug")]
    public void ResetAchievements()
    {
		UM_GameServiceManager.Instance.ResetAchievements ();
    }

    #endregion

    #region IAP Cheats

    [Category("Cheats.Unlock")]
    public void UnlockAllWaves()
    {
        CHEATER.Instance.DebugUnlockAllWaves();
    }

    [Category("Cheats.Unlock")]
    public bool IAPOverride
    {
		get { 
			return CHEATER.IAPOVERRIDE; 
		}
		set
        {
			OnValueChanged("IAPOverride", value);
			CHEATER.Instance.ToggleIAPOverride();
        }
    }

    [Category("Cheats.Unlock")]
    public bool CardUnlock
    {
		get { 
			return CHEATER.CARDUNLOCK; 
		}
		set
        {
			OnValueChanged("CardUnlock", value);
			CHEATER.Instance.ToggleCardUnlock();
        }
    }

    #endregion

	#region Cheats.Game

    [Category("Cheats.Game")]
    public bool GodMode
    {
        get { return CHEATER.GODMODE; }
        set
        {
            OnValueChanged("GodMode", value);
            CHEATER.Instance.ToggleGodMode();
        }
    }

    [Category("Cheats.Game")]
    public bool GodModeSpecial
    {
        get { return CHEATER.SPECIALGODMODE; }
        set
        {
            OnValueChanged("GodModeSpecial", value);
            CHEATER.Instance.ToggleSpecialGodMode();
        }
    }

    [Category("Cheats.Game")]
    public void Skip5Waves()
    {
        CHEATER.Instance.SkipWaves();
    }

    /// <summary>
    /// Reads Persistence.AUTOPILOT but toggles through CHEATER.ToggleAutopilot, the same split as
    /// JumpPads.
    /// </summary>
    [Category("Cheats.Game")]
    public bool Bots
    {
        get
        {			
			return Persistence.AUTOPILOT;
        }
        set
        {
            OnValueChanged("Bots", value);
            CHEATER.Instance.ToggleAutopilot();
        }
    }

    /// <summary>
    /// Starts the bossfight incident right away through IncidentManager, whatever the current game
    /// state.
    /// </summary>
    [Category("Cheats.Game")]
    public void SummonBoss()
    {
		IncidentManager.Instance.StartIncident(IncidentManager.Incident.bossfight);
    }

    #endregion

    #region Coinbank Cheats
    
    [Category("Cheats.Coins")]
    public void Add200Coins()
    {
        CoinBank.Instance.DebugAddCoins();
    }

    [Category("Cheats.Coins")]
    public void ClearCoins()
    {
        CoinBank.Instance.DebugClearCoins();
    }

    /// <summary>
    /// Passes a fixed count of 5 to CoinBank.AddPowerups.
    /// </summary>
    [Category("Cheats.Powerups")]
    public void Add5Cherries()
    {
        CoinBank.Instance.AddPowerups (5);
    }

    [Category("Cheats.Coinchinko")]
    public void AddCoinchinkoDrops()
    {
        CoinBank.Instance.DebugCoinchinkoDropPurchaseComplete();        
    }
	
    [Category("Cheats.Coinchinko")]
    public void UseCoinchinkoDrops()
    {
        CoinBank.Instance.UseCoinChinkoDrop();
    }

    #endregion

	void Awake(){
	
	}

    #region test

    /// <summary>
    /// The getter reads GameSettings.CONTROL_SINGLEWAVESWIN, not _testInt, so that static is what
    /// the panel shows; the setter writes value to both.
    /// </summary>
    [Category("Test")]
    public int TestInt
    {
        get { return GameSettings.CONTROL_SINGLEWAVESWIN; }
        set 
        {
            OnValueChanged("TestInt", value);
            _testInt = value;
            GameSettings.CONTROL_SINGLEWAVESWIN = value;
        }
    }

    /// <summary>
    /// Formats the name and the boxed value into one log line, e.g. GodMode set to true logs
    /// "[SRDebug] GodMode value changed to True". It runs before each setter's action, so it
    /// records the requested value, not the resulting state.
    /// </summary>
    private void OnValueChanged(string n, object newValue)
    {
        Debug.Log("[SRDebug] {0} value changed to {1}".Fmt(n, newValue));
    }
    #endregion
}
