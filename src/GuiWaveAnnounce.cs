/*
 * Announces each new wave by polling Control.wave every frame and showing a translated wave label,
 * which is cleared one second later through the UpdateTimer.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class GuiWaveAnnounce : MonoBehaviour {

	TextMeshProUGUI tm;
	int lastWave;
	UpdateTimer upd;
	DOTweenAnimation ani;
	public static bool blockWaveAnnounce;

	void Awake(){
		blockWaveAnnounce = false;
		tm = GetComponent<TextMeshProUGUI>();
		tm.text = string.Empty;
		upd = GetComponent<UpdateTimer>();
		ani = GetComponent<DOTweenAnimation>();

	}

	public void Activated(){
		upd.SetNextFunction(string.Empty,0.0f);
		tm.text = string.Empty;
		// Resetting to -100 makes the next wave other than -100 register as a change in Update and
		// be announced again.
		lastWave = -100;
		
	}

	public void Clear(){
		tm.text = string.Empty;
	}

	public void BroadcastClear(){
		BroadcastMessage("Clear", SendMessageOptions.DontRequireReceiver);
	}
	
	void Update(){
		if(Control.Instance != null && Control.wave != lastWave && Control.wave != 0){
			BroadcastMessage("UpdateAnnounce", SendMessageOptions.DontRequireReceiver);
			// UpdateAnnounce is sent and lastWave is updated even when the label is then skipped
			// for basketball scoring or blockWaveAnnounce, so a skipped wave is never announced
			// later.
			lastWave = Control.wave;

			if(Control.Instance.scoreMode == Persistence.ScoreType.basketball || blockWaveAnnounce){
				return;
			}

			ani.DORestart(false);

			tm.text = TranslationManager.GetUITranslation("generic_wave") + " " + Control.wave;
			lastWave = Control.wave;
			
			upd.SetNextFunction("BroadcastClear", 1.0f);
		}
	
	}
}
