/*
 * Keeps this object's TextMeshPro showing GUIPachinko.pachinkoCoinsEarned, checked on enable and
 * every frame.
 */
using UnityEngine;

public class PachinkoCoinsShotType : MonoBehaviour {
    private int coinsEarned;

    private void OnEnable() {
        SetCoinsEarned();
    }

    private void SetCoinsEarned() {
        // The text is written only on a change; because the cache starts at 0, an initial total of
        // 0 leaves the existing text as it is.
        if (coinsEarned != GUIPachinko.pachinkoCoinsEarned) {
            coinsEarned = GUIPachinko.pachinkoCoinsEarned;
            GetComponent<TMPro.TextMeshPro>().text = GUIPachinko.pachinkoCoinsEarned.ToString();
        }
    }

    private void Update() {
        SetCoinsEarned();
    }
}
