/*
 * Writes the current shared cart multiplier into this TextMeshPro on enable and on OnShowMulti.
 */
using UnityEngine;

public class PinMultiplierType : MonoBehaviour {

    private void OnEnable() {
        OnShowMulti();
    }
    public void OnShowMulti() {
        GetComponent<TMPro.TextMeshPro>().text = PachinkoCartMultiplier.multiplier.ToString();
    }
}
