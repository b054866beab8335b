/*
 * Shows PachinkoCartMultiplier.multiplier on a UI text, polling every frame and rewriting the text
 * only when the value changes.
 */
using UnityEngine;
using TMPro;

public class PachinkoResultMulti : MonoBehaviour {
    private TextMeshProUGUI tm;
    private int localMulti;

    private void Awake() {
        localMulti = 2;
        tm = GetComponent<TextMeshProUGUI>();
    }

    private void OnEnable() {
        // Setting -1 forces a refresh on enable, since the multiplier values used here are 2 or
        // more.
        localMulti = -1;
        Update();
    }

    private void CheckMulti() {
        if (PachinkoCartMultiplier.multiplier != localMulti) {
            localMulti = PachinkoCartMultiplier.multiplier;
            tm.text = localMulti.ToString();
        }
    }

    private void Update() {
        CheckMulti();
    }
}
