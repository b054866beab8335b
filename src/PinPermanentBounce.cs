/*
 * Restarts the assigned DOTween animation on every collision, first restoring the scale captured
 * in Awake.
 */
using UnityEngine;
using DG.Tweening;

public class PinPermanentBounce : MonoBehaviour {
    public DOTweenAnimation dotAni; 
    private Vector3 startScale;
   
    private void Awake() {
        startScale = dotAni.transform.localScale;
    }

    private void OnEnable() {
        // The object is marked static while idle and unmarked once a hit starts it moving.
        dotAni.gameObject.isStatic = true;
    }
    
    private void OnCollisionEnter(Collision col) {
        dotAni.gameObject.isStatic = false;
        dotAni.transform.localScale = startScale;
        dotAni.DORestart();
    }
}
