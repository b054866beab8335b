/*
 * Registers with the StepSequencer on the "!SOUND" object in Start, then plays "HH" on every step
 * callback.
 */
using UnityEngine;
// game entity
public class _g_Entity : MonoBehaviour, iEntity
{
    
    int myStep;
    StepSequencer sequencer;
    public float myPitch = 1;

    public GameObject go
    {
        get;
        set;
    }

    #region unity functions
    void Start ()
    {
        // Register step with sequencer
        sequencer = GameObject.Find("!SOUND").GetComponent<StepSequencer>();
        sequencer.RegisterStepUpdate(this);
	}
    #endregion
    #region step update

    public void StepUpdate(float offset, int step)
    {
       
        SoundManager.Instance.BeatPlay("HH", offset);
        myStep ++;

        // myStep is incremented first, so "BD" plays on calls 1, 5, 9 and so on, at this entity's
        // pitch.
        if(myStep%4 == 1)
        SoundManager.Instance.BeatPlay("BD", offset, myPitch);
    }
    #endregion
}
