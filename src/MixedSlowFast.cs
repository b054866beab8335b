/*
 * Counts physics steps. On the fourth step, where waitCount is 3, it may start mixed slow/fast
 * mode, and then it destroys its own GameObject.
 */
using UnityEngine;

public class MixedSlowFast : MonoBehaviour
{

    private int waitCount;

    private void StartMixedSlowMode()
    {
        // The mode starts only from wave SPAWNER_SLOWMINWAVE - 1 onward. It sets warning text, a
        // hide function and a 2-second wait on the SLOWWAVE object. It then broadcasts a seeded
        // whichSlow value to everything under SPAWNATTACH.
        if (Control.wave >= GameSettings.SPAWNER_SLOWMINWAVE - 1)
        {
            Debug.Log("DOING  StartMixedSlowMode####################");
            GameObject.Find("SLOWWAVE").BroadcastMessage("SetText", "WARNING \n SLOW AND FAST");
            GameObject.Find("SLOWWAVE").BroadcastMessage("SetFunction", "HideText");
            GameObject.Find("SLOWWAVE").BroadcastMessage("SetWait", 2f);
            int whichSlow = GRND.SeedRange(1, 3);
            Persistence.SPAWNATTACH.BroadcastMessage("SetMixedSlowMode", whichSlow, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void FixedUpdate()
    {
        if (waitCount == 3)
        {
            StartMixedSlowMode();
            Debug.Log("DESTROY HERE WHAT ABOUT POOLING IS THIS HAPPENING?");
            Destroy(this.gameObject);
        }
        waitCount++;
    }
}
