/*
 * Restarts this object's DOTween animation when a DoBounce message arrives, and hides the object
 * when BounceDone is called.
 */
using UnityEngine;
using DG.Tweening;

public class PachinkoCoinVisualBounce : MonoBehaviour {
    private DOTweenAnimation dotAni;

    private void Awake() {
        dotAni = GetComponent<DOTweenAnimation>();
    }

    private void DoBounce() {
        dotAni.DORestart();
    }

    public void BounceDone() {
        this.gameObject.SetActive(false);
    }
}
