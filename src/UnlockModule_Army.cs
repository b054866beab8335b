/*
 * Starts the boss-fight incident at most once per run during gameplay, once the per-run action
 * count of the ALIENS class reaches the required threshold. The check runs on a fixed-step timer
 * and is skipped while weatherblock is set. BossBeaten records a win in a static flag and in the
 * persistent statistics.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class UnlockModule_Army : UnlockModule_Base {

	private bool incidentHasHappened;

	private int frameCounter;

	public static bool bossBeaten = false;

	void FixedUpdate ()
	{
		frameCounter ++;

		// The counter must exceed 30 before it resets, so the check runs on every 31st
		// FixedUpdate.
		if (frameCounter > 30) {
			frameCounter = 0;
			CheckForCasualties ();
		}
	}

	void CheckForCasualties(){

		if (Control.Instance == null) {
			return;
		}

		if (EnvironmentManager.Instance != null && EnvironmentManager.Instance.weatherblock) {
			return;
		}
		
		if (Control.Instance == null) {
			return;
		}

		if (incidentHasHappened) {
			return;
		}


		if (Control.Instance.mode != Control.State.gameplay) {
			return;
		}

		if (StatisticsManager.perRunClassActions [(int)UnlockClassEnum.ALIENS] >= GameSettings.INCIDENT_ARMY_ALIENSENCAGEDREQUIRED) {
			AnalyticsManager.Instance.UnlockAchievement ("achievement_find_boss");
			incidentHasHappened = true;
			IncidentManager.Instance.StartIncident( IncidentManager.Incident.bossfight);
		}


	
	}


	/// <summary>
	/// Clears both flags so the incident can fire again in the next run. bossBeaten is static and
	/// shared by all instances.
	/// </summary>
	public override void GameStarted(){
		bossBeaten = false;
		incidentHasHappened = false;
	}

	/// <summary>
	/// Increments the stored boss-beaten count on top of setting the flag.
	/// </summary>
	public void BossBeaten(){
		bossBeaten = true;
		StatisticsManager.statsObject.bossBeaten ++;
	}
}
