/*
 * Tracks which wave thresholds in nextUnlocks the player has reached, with the current index kept
 * in the static WAVEUNLOCKINDEX. On Awake, the index is set from the best wave score ever reached.
 * After a round, CheckForNextUnlock advances it by waves beaten and tells the Spawner about each
 * new index. Both paths refresh the status text on Control.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaveUnlocks : MonoBehaviour
{
    private static WaveUnlocks _instance;
    public static WaveUnlocks Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType(typeof(WaveUnlocks)) as WaveUnlocks;
            return _instance;
        }
    }

    public static int WAVEUNLOCKINDEX;

    private int currentWaveUnlock;
    private int nextWaveUnlock;

    /// <summary>
    /// Both scans depend on these thresholds being in ascending order, because the last match wins.
    /// </summary>
    List<int> nextUnlocks = new List<int>() { 0, 3, 5, 10, 15, 20, 23, 27, 30, 32, 35, 38, 40, 45, 50, 52, 54, 56, 58, 60, 62 };

    private void Awake()
    {
        CheckForInitUnlock();
    }

    public List<int> GetNextUnlockOrder()
    {
        // The list itself is returned, so changes made by a caller change this component's
        // thresholds.
        return nextUnlocks;
    }

    public void CheckForInitUnlock()
    {


        int n;
        for (int i = 0; i < nextUnlocks.Count; i++)
        {

            n = nextUnlocks[i];
            // Example: with a highestWaveScore of 12, thresholds 0, 3, 5 and 10 match, leaving
            // index 3, current 10 and next 15.
            if (n <= StatisticsManager.statsObject.highestWaveScore)
            {
                if (i + 1 < nextUnlocks.Count) nextWaveUnlock = nextUnlocks[i + 1];
                currentWaveUnlock = n;
                WAVEUNLOCKINDEX = i;
            }
        }

        UnlockMessages();

    }

    void UnlockMessages()
    {
        // The text reads complete once the index reaches the Spawner's last obstacle. It also
        // reads complete when the best score passes the final threshold, or when the final
        // threshold is current.
        if (WAVEUNLOCKINDEX >= Spawner.obstacleCount - 1)
        {
            Control.Instance.unlockStatusText = TranslationManager.GetUITranslation("game_wave_unlock_complete");
        }
        else
        {
            if (StatisticsManager.statsObject.highestWaveScore > nextUnlocks[nextUnlocks.Count - 1] || currentWaveUnlock == nextUnlocks[nextUnlocks.Count - 1])
            {
                Control.Instance.unlockStatusText = TranslationManager.GetUITranslation("game_wave_unlock_complete");
            }
            else
            {
                // Otherwise it shows the next threshold plus one; at index 3 that is 15 + 1 = 16.
                Control.Instance.unlockStatusText = TranslationManager.GetUITranslation("game_wave_unlock_next") + " " + (nextUnlocks[WAVEUNLOCKINDEX + 1] + 1);
            }
        }
    }

    public void CheckForNextUnlock()//see if any new pile unlocks this round
    {
        int n;
        for (int i = 0; i < nextUnlocks.Count; i++)
        {
            n = nextUnlocks[i];
            // Several thresholds can pass in one call. With current 10 and 21 waves beaten, 15 and
            // then 20 both unlock, each calling AddUnlock and UnlockMessages.
            if (n > currentWaveUnlock && Control.Instance.wavesBeaten >= n)
            {
                currentWaveUnlock = n;
                // Past the Spawner's obstacle count, currentWaveUnlock still advances, but the
                // index and the spawner stay unchanged.
                if (i < Spawner.obstacleCount)
                {
                    if (i + 1 < nextUnlocks.Count) nextWaveUnlock = nextUnlocks[i + 1];
                    WAVEUNLOCKINDEX = i;
                    Spawner.Instance.AddUnlock(WAVEUNLOCKINDEX);
                }
                UnlockMessages();
            }
        }
    }
}
