/*
 * Holds the shared pachinko cart multiplier as a static obscured int and offers a lazily found
 * scene instance to callers. InitPachinko resets the multiplier to 2, and MultiplierIncrease adds
 * 2 to it. The MulitplierCycler coroutine steps it through 2, 3, 4, 5 and 10, one second apart,
 * updating the text and broadcasting MultiplierUpdated at each step, then resets it to 2.
 * StopPachinko stops those coroutines by name.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class PachinkoCartMultiplier : MonoBehaviour {

    private static PachinkoCartMultiplier _instance;

    public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt multiplier;
    private TextMeshPro tm;

    private float myWait = 0.2f;

    public static PachinkoCartMultiplier Instance {
        get {
            if (_instance == null) {
                // The scene is searched only while no instance is cached, so only the first access
                // pays for the lookup.
                _instance = FindObjectOfType(typeof(PachinkoCartMultiplier)) as PachinkoCartMultiplier;
            }
            return _instance;
        }
    }

    private void Awake() {
    }

    public void MultiplierIncrease() {
        // Each cart hit adds 2, so starting from 2, two hits give 6.
        multiplier = multiplier + 2;
    }

    public void StopPachinko() {
        StopCoroutine("MyDelayMethod");
        StopCoroutine("MulitplierCycler");
    }

    public void InitPachinko() {
        multiplier = 2;
    }

    private void SetMulti() {
        tm.text = multiplier.ToString();
        GUIPachinko.Instance.gameObject.BroadcastMessage("MultiplierUpdated", SendMessageOptions.DontRequireReceiver);
    }

    private IEnumerator MulitplierCycler() {
        float myWait = 1;
        multiplier = 2;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);

        multiplier = 3;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);

        multiplier = 4;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);

        multiplier = 5;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);

        multiplier = 10;
        SetMulti();
        yield return StartCoroutine("MyDelayMethod", myWait);
        InitPachinko();
    }

    private IEnumerator MyDelayMethod(float delay) {
        yield return new WaitForSeconds(delay);
    }
}
