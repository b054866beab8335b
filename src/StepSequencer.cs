using UnityEngine;
using System.Collections.Generic;

public class StepSequencer : MonoBehaviour
{
    // 16 steps for one cycle
    private const int STEP_COUNT = 16;

    #region singleton
    private static StepSequencer _instance;
    public static StepSequencer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(StepSequencer)) as StepSequencer;
            }
            return _instance;
        }
    }
    #endregion
    
    // "beat per minute", used to synchronize the sequencer with the music track
    public float bpm = 120.0f;
    
    // the master audio track to which the beat is synchronised
    public AudioClip syncLoop;
    public float offset;
    
    List<iEntity> StepList = new List<iEntity>();

    // duration of one cycle in seconds
    float cycleDuration;

    // A step represents 16th note
    public int currentStep;
    private float normalizedCyclePosition;

    bool[] bdSteps = new bool[16] { true, false, false, false, true, false, false, false, true, false, false, false, true, false, false, false };
    bool[] sdSteps = new bool[16] { false, false, false, false, true, false, false, false, false, false, false, false, true, false, false, false };
    bool[] hhSteps = new bool[16];

    AudioSource syncAudioSource;

    #region unity functions
    void Awake()
    {
        // create and set up the master audio source
        syncAudioSource = gameObject.AddComponent<AudioSource>();
        syncAudioSource.clip = syncLoop;
        syncAudioSource.loop = true;
        // The loop is sped up relative to 120 bpm, so syncLoop is assumed to be a one-bar loop
        // authored at 120 bpm.
        syncAudioSource.pitch = bpm / 120f;
        syncAudioSource.Play();

        // The length of one 4/4 bar in seconds. At 120 bpm that is 60/120*4 = 2 s.
        cycleDuration = 60.0f/bpm*4.0f;
    }
    #endregion
    #region register
    public void RegisterStepUpdate(iEntity obj)
    {
        if (!StepList.Contains(obj))
        {
            StepList.Add(obj);
        }
    }
    public void RemoveFromStepUpdate(iEntity obj)
    {
        if (StepList.Contains(obj))
        {
            StepList.Remove(obj);
        }
    }

    void UpdateStepRegister(float offset)
    {
        for (int i = 0; i < StepList.Count; i++)
        {
            StepList[i].StepUpdate(offset,currentStep);
        }
    }
    #endregion
    #region step updates

    #endregion
    #region step data
    // update is called once per frame
    void Update()
    {
        //      1 cycle (1bar)
        // |-------------------------|
        // |xxxxxxxxxxxxxxxxxxxxxxxxx|  "bar"
        // |    |    |    |    |    |  "1/4th note"
        // |  |  |  |  |  |  |  |  |  |  "1/8th note"
        // | | | | | | | | | | | | | | |  "16th note"

        // calculate the normalized position within the master track cycle (from 0.0 to 1.0)
        normalizedCyclePosition = syncAudioSource.timeSamples/(float)syncLoop.samples;

        // based on the normalized position, calculate the step
        float nStep = normalizedCyclePosition*STEP_COUNT;
        // A step advances when the playhead is within half a step of the next boundary, so the
        // step is sent slightly early along with the remaining delay.
        float upComingStep = currentStep + 1;
        //check if the note goes into next note soon
        
                
        if(nStep > upComingStep - 0.5f)
        {
            //is the note in the beginning of the cycle
            if(currentStep == 0 && nStep > 15)
            {
               //do nothing..
            }
            else
            {
                currentStep++;
                // check if next step is the last step (last index = step_count-1 ) so we start
                // the cycle from scratch

                if(currentStep == STEP_COUNT)
                {
                    currentStep = 0;    
                }
                
                // Time left until the step boundary. For example, with nStep 3.6 and upcoming step
                // 4 at 2 s per bar, the delay is 0.4/16*2 = 0.05 s. This is passed to PlayDelayed.
                offset = (upComingStep - nStep)/STEP_COUNT*cycleDuration;
                UpdateStepRegister(offset);
            }
        }
    }
    #endregion
}
