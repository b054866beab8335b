/*
 * Shows a timed banner for an incident. The title comes from a translation key built from the
 * incident name. The subline comes from a generic key, which is replaced in the boss fight and
 * skill tutorial cases. Each show restarts the hide timer, a WaitToHide coroutine that waits
 * through MyDelayMethod, then hides the panel and tells Control the incident ended. Hiding by hand
 * while the panel shows stops both coroutines first, so the timer's EndIncident call doesn't
 * follow.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class GUIIncidentPanel : MonoBehaviour
{
    public TextMeshProUGUI title;
    public TextMeshProUGUI subline;
    public GameObject incidentPanel;

    private static GUIIncidentPanel _instance;
    private float showDuration;

    #region Properties
    public static GUIIncidentPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIIncidentPanel)) as GUIIncidentPanel;
            }
            return _instance;
        }
    }
    #endregion Properties

    #region Interface

    public void ShowIncidentPanel(IncidentManager.Incident incident)
    {
        // Default display time is 3.5 seconds.
        ShowIncidentPanel(incident, 3.5f);
    }

    public void ShowIncidentPanel(IncidentManager.Incident incident, float duration)
    {
        showDuration = duration;

        incidentPanel.SetActive(true);
        
        incidentPanel.GetComponent<DOTweenAnimation>().DOPlay();
        subline.text = TranslationManager.GetRandomUITranslation("Incident_generic_subline");

        if (incident == IncidentManager.Incident.bossfight)
        {
            subline.text = TranslationManager.GetRandomUITranslation("Incident_bossfight_subline");
        }

        if (incident == IncidentManager.Incident.skillTutorial)
        {
            // The number of actions the skill tutorial needs is inserted as "amount".
            subline.text = TranslationManager.GetRandomUITranslation("Incident_skillTutorial_subline", new Dictionary<string, string> { { "amount", OnBoarding_Skill.actionsNeeded.ToString() } });
        }

        // The enum name is inserted, so Incident.bossfight gives "Incident_bossfight_title".
        var translationCode = "Incident_" + incident + "_title";
        title.text = TranslationManager.GetRandomUITranslation(translationCode);

        // Both coroutines are stopped by name, so a repeated show restarts the timer rather than
        // letting the earlier one hide the new banner early.
        this.StopCoroutine("WaitToHide");
        this.StopCoroutine("MyDelayMethod");
        StartCoroutine("WaitToHide");
    }

    IEnumerator WaitToHide()
    {
        // WaitForSeconds runs on scaled time, so a time scale of 0 holds the banner.
        yield return StartCoroutine("MyDelayMethod", showDuration);
        HideIncidentPanel();
        Control.Instance.EndIncident();
    }

    public void HideIncidentPanel()
    {
        // The timer is stopped only while the panel is showing; hiding an already hidden panel
        // just deactivates it again.
        if (incidentPanel.activeSelf)
        {
            this.StopCoroutine("WaitToHide");
            this.StopCoroutine("MyDelayMethod");
        }
        incidentPanel.SetActive(false);
    }

    private IEnumerator MyDelayMethod(float delay)
    {
        yield return new WaitForSeconds(delay);
    }
    #endregion Interface
}
