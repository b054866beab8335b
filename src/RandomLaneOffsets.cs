using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Random lane offsets.
/// 
/// Translates the 4 lanes in each lanecollider after initial setting of the object
/// (at initialisation time of the object).
/// </summary>

public class RandomLaneOffsets : MonoBehaviour
{
    /// <summary>
    /// the x offset, a function of time, the xaxis is defined to be the horizontal lane axis
    /// </summary>
    public float xOffset = 0.0f;

    /// <summary>
    /// the y-offset, a function of time, the yaxis is defined to be the axis of movement towards the object
    /// </summary>
    public float yOffset = 0.0f;

    public bool execute = true;
    public int xMultiplier = 1;
    public bool alwaysOffset = true;
    public float offsetProbability = 1f;

    /// <summary>
    /// No lane shifts happen before wave 6.
    /// </summary>
    private int noOffsetBeforeWave = 6;
    private int yChange = 0;
    private GameObject go;
    private float maxOffset = 17f;
    private int waveFactor;
    private float waveOffsetCalc;

    /// <summary>
    /// This is stored once, could reiterate for every wave call but is obviously a function of time,
    /// this is the start position.
    /// The implementation is usually that this object has spawned relative
    /// to a common core/navigation framework, so we move it only from this,
    /// then we can reset this if e.g. the only object in a lane, it will be
    /// recreated relative to the player position matching lane.
    /// </summary>
    private List<Vector3> startPositions;

    /// <summary>
    /// The start positions dict.
    /// </summary>
    private Dictionary<int, Vector3> startPositionsDict;

    /// <summary>
    /// The start rotations dict.
    /// </summary>
    private Dictionary<int, Vector3> startRotationsDict;




    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        StoreStartPosition();
    }

    /// <summary>
    /// Raises the despawned event.
    /// </summary>
    public void OnDespawned()
    {

    }

    /// <summary>
    /// Storts the start position.
    /// This holds the lane position in the object.
    /// Called once on Awake().
    /// </summary>
    private void StoreStartPosition()
    {
        startPositionsDict = new Dictionary<int, Vector3>();
        startRotationsDict = new Dictionary<int, Vector3>();

        for (int i = 0; i < transform.childCount; i++)
        {
            go = transform.GetChild(i).gameObject;
            // Only direct children named "LANE" are stored, keyed by instance ID; ResetLaneOffsets
            // needs those same children to still be present.
            if (go.name == "LANE")
            {
                startPositionsDict.Add(go.GetInstanceID(), go.transform.localPosition);
                startRotationsDict.Add(go.GetInstanceID(), go.transform.localEulerAngles);
            }

        }
    }

    /// <summary>
    /// Sets the lane offsets - basically retrieves the original position of the 4(5)
    /// lanes stored in startPositions.  This allows the reset at useful times.
    /// </summary>
    public void ResetLaneOffsets()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            go = transform.GetChild(i).gameObject;
            if (go.name == "LANE")
            {
                // Lanes are reparented first, so the local values stored in Awake apply to this
                // transform again.
                go.transform.parent = transform;
                go.transform.localPosition = startPositionsDict[go.GetInstanceID()];
                go.transform.localEulerAngles = startRotationsDict[go.GetInstanceID()];
            }
        }
    }

    /// <summary>
    /// Execute a random time based lane ofsetting
    /// left to right ends where our original heuristics
    /// for the bubble probability and placements don't work anymore.
    /// </summary>
    public void DoOffsets()
    {
        if (!execute)
        {
            return;
        }

        // With alwaysOffset set the roll is skipped; otherwise the offset happens with chance
        // offsetProbability, so a probability of 1 always passes.
        if (alwaysOffset)
        { }
        
        // random dice roll
        else if (GRND.SeedRange(0f, 1f) >
            offsetProbability) { return; }

        // no offsets at the beginning
        if (Control.wave < noOffsetBeforeWave)
        {
            return;
        }

        if (xOffset == 0f && yOffset == 0f)
        {
            return;
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            go = transform.GetChild(i).gameObject;
            if (go.name == "LANE")
            {
                waveFactor = Control.wave;
                // The wave number is remapped from 0..60 to 1..3 and scaled by xMultiplier+1.
                // Example: wave 30 with multiplier 1 gives 2 × 2 = 4.
                waveOffsetCalc = MathHelp.Remap(waveFactor, 0, 60, 1, 3) * (xMultiplier + 1);
                
                // The integer range gives 0 or 1, so the y shift is either none or the full
                // yOffset.
                yChange = GRND.SeedRange(0, 2);

                float offX = -xOffset * GRND.SeedRange(0f, waveOffsetCalc);

                // limit the offset to maxOffset when not in single spawn mode
                if (Spawner.Instance.currentSpawnMode != Spawner.SpawnMode.single && Mathf.Abs(offX) > this.maxOffset)
                {
                    // Outside single spawn mode the size is capped at 17; the direction is kept.
                    offX = Mathf.Sign(offX) * this.maxOffset;
                }

                // Translate in world space adds up across calls, so ResetLaneOffsets is needed to
                // get the lanes back to their stored places.
                go.transform.Translate(new Vector3(offX, yOffset * yChange, 0f),
                Space.World);
            }

        }
    }
}
