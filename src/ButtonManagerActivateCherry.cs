/*
 * Shows the power-up button only on the start screen of a highscore run with power-ups in stock
 * and none active, and opens the power-up panel when it is clicked. When it shows the button, it
 * can also offer the cherry tutorial once and turn off instant restart.
 */
using UnityEngine;

/// <summary>
/// Button manager activate cherry.
/// </summary>
public class ButtonManagerActivateCherry : MonoBehaviour
{
    public GameObject myButton;

    /// <summary>
    /// Holds the object of the instance that was enabled most recently.
    /// </summary>
    public static GameObject GO;

    /// <summary>
    /// Ons the click.
    /// </summary>
    public void OnClick()
    {
        GuiOverlayWindowManager.Instance.ForceShowPanel(GuiOverlayWindowManager.Panel.powerUpSelect);
        AnalyticsManager.Instance.PowerUpOverlayOpen();
    }

    void OnEnable()
    {
        GO = gameObject;
        // The button starts hidden, and Update decides on each frame whether to show it.
        myButton.SetActive(false);

        if (Persistence.Instance.scoreMode == Persistence.ScoreType.highscoreRun && CoinBank.POWERUPS > 0 && !OverlayOptionsManager.powerupCherryExplain)
        {
            Persistence.INSTANTRESTART = false;
        }


    }

    void Update()
    {
        switch (Control.Instance.mode)
        {
            case Control.State.startscreen:
                {

                    if (Persistence.Instance.scoreMode == Persistence.ScoreType.highscoreRun && CoinBank.POWERUPS > 0)
                    {
                        // A visible button is hidden as soon as a power-up is active, unless
                        // PowerupManager debug is on.
                        if (myButton.activeSelf) // if the button is visible
                        {
                            // check for power-ups
                            if (!PowerupManager.Instance.debug && PowerupManager.CURRENTPOWERUP != PowerupManager.PowerUpType.none)
                            {
                                myButton.SetActive(false);
                            }
                        }
                        else if (PowerupManager.Instance.debug || PowerupManager.CURRENTPOWERUP == PowerupManager.PowerUpType.none)
                        {
                            if (!OverlayOptionsManager.powerupCherryExplain && !Persistence.JUMPPADS)
                            {
                                Persistence.INSTANTRESTART = false;
                                // powerupCherryExplain is set only when ShowPanel reports success.
                                // If it fails, the flag stays false and the tutorial can be
                                // offered the next time the button is shown.
                                if (GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.cherryTutorial, 0.7f))
                                {
                                    OverlayOptionsManager.powerupCherryExplain = true;
                                }
                            }
                            
                            myButton.SetActive(true);                            
                        }

                    }
                    else
                    {
                        if (myButton.activeSelf)
                            myButton.SetActive(false);
                    }

                    break;
                }

            // In every other mode the button is hidden.
            default:
            {
                if (myButton.activeSelf)
                    myButton.SetActive(false);

                break;

            }
        
        }
    }

}
