/*
 * Makes the boss weak point flash between startColor and red in an endless 0.25 second yoyo tween.
 * The tween is restarted on enable, paused on despawn and killed on destroy.
 */
using UnityEngine;
using DG.Tweening;
public class BossWeakpoint : MonoBehaviour {
    static BossWeakpoint _instance;
    Material mat;
    Tween tween;
    public static BossWeakpoint Instance {
        get {
            if (_instance == null)
                _instance = GameObject.FindObjectOfType(typeof(BossWeakpoint)) as BossWeakpoint;
            return _instance;
        }
    }

    
    public Color startColor;
    void Awake() {
            // Because this is the shared material, every renderer that uses it flashes together.
            mat = GetComponent<Renderer>().sharedMaterial;
        mat.color = startColor;
        tween = mat.DOColor(Color.red, 0.25f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }

    public void OnEnable() {
        tween.Restart(true);
    }

    public void OnDespawned() {
        tween.Pause();
    }

    void OnDestroy() {
        tween.Kill();
    }
}
