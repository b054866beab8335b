/*
 * Warns that vehicles harm the player once a game is in progress and more than one game has been
 * started overall. Update then shows a random line, adds to the shown count and completes without
 * writing prefs, so the manager creates it again when it next builds tutorials. GameReady writes
 * the completion pref once the count exceeds maxVehicleHintShown, that is, at a count of 3 or
 * more.
 */
using UnityEngine;

public class Tutorial_Vehicles : TutorialBaseClass
{
    static public int maxVehicleHintShown;
    void Awake()
    {
        maxVehicleHintShown = 2;
        myType = TutorialManager.Tutorial.Vehicles;
    }

    public override void GameReady()
    {
        if (OptionsManager.vehiclesTutorialShown > maxVehicleHintShown)
        {
            TutorialDone(true);
        }
    }

    void Update()
    {

        if (Control.Instance != null)
        {
            if (Control.Instance.mode == Control.State.gameplay)
            {
               
                if (StatisticsManager.statsObject.totalGamesStarted > 1)
                {
                    InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("tutorial_vehiclesHarmYou_comment"), 2f);
                    InGameBubbleManager.Instance.SetClickHide(true);
                    OptionsManager.vehiclesTutorialShown++;
                    TutorialDone(false);
                }
            }
        }
    }
}
