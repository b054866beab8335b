/*
 * Shows the running pachinko score on a UI text. It polls PachinkoPin.score every frame and,
 * whenever the score changes, rewrites the text and restarts its DOTween animation.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class PachinkoCoinCounter : MonoBehaviour {
    private Vector3 startScale;

    private int pachinkoScore;
    private TextMeshProUGUI tm;

    private DOTweenAnimation DTAni;

    private void Awake() {
        startScale = transform.localScale;
        tm = GetComponent<TextMeshProUGUI>();
        DTAni = this.GetComponent<DOTweenAnimation>();
    }

    private void OnEnable() {
        InitPachinko();
    }

    public void InitPachinko() {
        pachinkoScore = 0;
        tm.text = pachinkoScore.ToString();
    }

    // Update is called once per frame
    private void Update() {
        if (pachinkoScore != PachinkoPin.score) {
            pachinkoScore = PachinkoPin.score;
            tm.text = pachinkoScore.ToString();
            // Restoring the start scale before the restart keeps an interrupted animation from
            // leaving the text at an odd size.
            transform.localScale = startScale;
            DTAni.DORestart();
        }
    }
}
