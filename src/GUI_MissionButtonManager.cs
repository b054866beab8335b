/*
 * Each time this object is enabled, it shows missionButton only while
 * OptionsManager.showXPSequence is set.
 */
using UnityEngine;

public class GUI_MissionButtonManager : MonoBehaviour
{
    public GameObject missionButton;
    private void OnEnable()
    {
        if (OptionsManager.showXPSequence)
        {
            missionButton.SetActive(true);
        }
        else
        {
            missionButton.SetActive(false);
        }
    }
}
