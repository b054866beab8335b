using UnityEngine;

/// <summary>
/// Incidents break into a run (started by the unlock modules): the next wave is held
/// (Control.DoIncident), the incident banner shows (GUIIncidentPanel) and the weather changes to
/// the incident's and stays there for the run; the bossfight weather brings the boss wave. When
/// the banner is gone (Control.EndIncident) a player comments and the waves go on. A beaten boss
/// is reported to UnlockModule_Army.
/// </summary>
public class IncidentManager : MonoBehaviour
{
	public enum Incident
	{
		alien,
		undead,
		bossfight,
		glitchField,
		faith,
		skillTutorial
	}

	/// <summary>
	/// Real-time seconds the player's comment on the incident stays.
	/// </summary>
	public float commentTime = 2.5f;

	private Incident currentIncident;
	private bool bossFightRunning;

	static private IncidentManager _instance;
	static public IncidentManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(IncidentManager)) as IncidentManager;
			}
			return _instance;
		}
	}

	public void StartIncident(Incident incident)
	{
		currentIncident = incident;
		Control.Instance.DoIncident();
		GUIIncidentPanel.Instance.ShowIncidentPanel(incident);

		EnvironmentManager.Type weather = IncidentWeather(incident);
		if (weather != EnvironmentManager.Type.none)
		{
			// As BossController does for the boss reward: open the block, change, block again, so
			// no vote or other incident changes this weather during the run.
			EnvironmentManager.Instance.ChangeBlock(false);
			EnvironmentManager.Instance.ChangeWeatherTo(weather);
			EnvironmentManager.Instance.ChangeBlock(true);
		}

		if (incident == Incident.bossfight)
		{
			UnlockModule_Army.bossBeaten = false;
			bossFightRunning = true;
		}
	}

	/// <summary>
	/// From Control.EndIncident, after the banner's time.
	/// </summary>
	public void IncidentEnd()
	{
		string key = null;
		switch (currentIncident)
		{
		case Incident.bossfight:
			key = "Incident_bossfight_intro_bubbleComment";
			break;
		case Incident.skillTutorial:
			break;
		default:
			key = "Incident_" + currentIncident + "_bubbleComment";
			break;
		}
		if (key != null)
		{
			InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation(key), commentTime);
		}
	}

	/// <summary>
	/// undead has no weather of its own; eerie is the closest. The skill tutorial changes the
	/// weather itself (OnBoarding_Skill).
	/// </summary>
	EnvironmentManager.Type IncidentWeather(Incident incident)
	{
		switch (incident)
		{
		case Incident.alien:
			return EnvironmentManager.Type.alien;
		case Incident.undead:
			return EnvironmentManager.Type.eerie;
		case Incident.bossfight:
			return EnvironmentManager.Type.bossfight;
		case Incident.glitchField:
			return EnvironmentManager.Type.glitchField;
		case Incident.faith:
			return EnvironmentManager.Type.faith;
		default:
			return EnvironmentManager.Type.none;
		}
	}

	/// <summary>
	/// BossController.DestroyRobot only sets UnlockModule_Army.bossBeaten; the module's BossBeaten
	/// (which counts the win in the statistics) is called here once per boss fight.
	/// </summary>
	void Update()
	{
		if (!bossFightRunning || !UnlockModule_Army.bossBeaten)
		{
			return;
		}
		bossFightRunning = false;
		UnlockModule_Army army = FindObjectOfType(typeof(UnlockModule_Army)) as UnlockModule_Army;
		if (army != null)
		{
			army.BossBeaten();
		}
	}
}
