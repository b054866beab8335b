/*
 * Holds game-wide tuning numbers as static ObscuredInt fields from the Anti-Cheat Toolkit, which
 * other code such as the game modes reads directly. Spawner, coin bank, incident and pachinko
 * values are assigned in Awake. The CONTROL_ cup targets are assigned only in Start, so code that
 * reads them must run after this component's Start. Instance finds the component in the scene on
 * first use.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class GameSettings : MonoBehaviour {

    public static ObscuredInt SPAWNER_SLOWMINWAVE;
    public static ObscuredInt SPAWNER_SLOWMINWAIT;
    public static ObscuredInt SPAWNER_SLOWPROB;

    public static ObscuredInt SPAWNER_COINPROB;
    public static ObscuredInt SPAWNER_COINWAVEAMOUNT;

    public static ObscuredInt COINSBANK_CARDCOST;
    public static ObscuredInt COINSBANK_CONTINUECOST;
    public static ObscuredInt COINSBANK_TRADEINCHANCE_INCREMENT;
    public static ObscuredInt COINSBANK_TRADEINCHANCE_INCREMENT_COST;

    public static ObscuredInt COINSBANK_THIEF_EXTRACOINS;
    public static ObscuredInt COINSBANK_COINCHINKOPACK;

    public static ObscuredInt CONTROL_CUPWINSCORE;

    public static ObscuredInt CONTROL_TEAMWAVESWIN;
    public static ObscuredInt CONTROL_SINGLEWAVESWIN;
    public static ObscuredInt CONTROL_TEAMCOINSWIN;
    public static ObscuredInt CONTROL_TEAMPEOPLEWIN;

    public static ObscuredInt INCIDENT_FAITH_CONTINUESREQUIRED;
    public static ObscuredInt INCIDENT_UNDEAD_KILLSREQUIRED;
    public static ObscuredInt INCIDENT_GAMEDEV_GLITCHESREQUIRED;
    public static ObscuredInt INCIDENT_ARMY_ALIENSENCAGEDREQUIRED;
    public static ObscuredInt INCIDENT_BOSS_HITSREQUIRED;

    public static ObscuredInt PACHINKO_SUPERCOINVALUE;

    private static GameSettings _instance;

    public static GameSettings Instance
    {
        get
        {
            if (_instance == null)
            {
                // FindObjectOfType returns null when no GameSettings is in the scene, and the
                // lookup repeats on each access until one is found.
                _instance = FindObjectOfType(typeof(GameSettings)) as GameSettings;
            }

            return _instance;
        }
    }

    void Awake()
    {
        SPAWNER_SLOWMINWAVE = 15;
        SPAWNER_SLOWMINWAIT = 5;
        SPAWNER_SLOWPROB = 5;

        SPAWNER_COINPROB = 2;
        SPAWNER_COINWAVEAMOUNT = 5;
    
        COINSBANK_CARDCOST = 100;
        COINSBANK_CONTINUECOST = 30;

        COINSBANK_THIEF_EXTRACOINS = 500;
        COINSBANK_COINCHINKOPACK = 5;
        COINSBANK_TRADEINCHANCE_INCREMENT = 20;
        COINSBANK_TRADEINCHANCE_INCREMENT_COST = 500;

        INCIDENT_FAITH_CONTINUESREQUIRED = 10;
        INCIDENT_UNDEAD_KILLSREQUIRED = 100;
        INCIDENT_GAMEDEV_GLITCHESREQUIRED = 10;
        INCIDENT_ARMY_ALIENSENCAGEDREQUIRED = 15;
        INCIDENT_BOSS_HITSREQUIRED = 6;

        PACHINKO_SUPERCOINVALUE = 10;

    }

    void Start() {
        // The team targets set here are multiplied by team size in the game modes'
        // SetScoreModeTarget. CONTROL_SINGLEWAVESWIN is used unscaled.
        CONTROL_CUPWINSCORE = 5;

        CONTROL_TEAMWAVESWIN = 30;
        CONTROL_TEAMCOINSWIN = 15;
        CONTROL_TEAMPEOPLEWIN = 5;

        CONTROL_SINGLEWAVESWIN = 50;
    }

}
