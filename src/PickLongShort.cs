using UnityEngine;

/// <summary>
/// Pick long short.
/// Sets either the SHORT or LONG group of cars ON, depending on 
/// the spawn cycle mode.
/// 
/// In the wave packet slow cars, long cars or short cars are chosen
/// from a cycle with the same people.
/// </summary>
public class PickLongShort : MonoBehaviour
{
    private GameObject longCars;
    private GameObject shortCars;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        longCars = transform.FindChild("LONG").gameObject;
        shortCars = transform.FindChild("SHORT").gameObject;
    }

    /// <summary>
    /// Call to decide string or short spawn
    /// </summary>
    /// <param name="spawnMode">Spawn mode.</param>
    public void LongShortPick(Spawner.SpawnMode spawnMode)
    {
        // Before wave SPAWNER_SLOWMINWAVE short cars are always used; after it, single spawn mode
        // selects the long cars.
        if (Control.wave >= GameSettings.SPAWNER_SLOWMINWAVE)
        {
            if (spawnMode == Spawner.SpawnMode.single)
            {
                longCars.SetActive(true);
                shortCars.SetActive(false);
            }
            else
            {
                longCars.SetActive(false);
                shortCars.SetActive(true);
            }
        }
        else
        {
            longCars.SetActive(false);
            shortCars.SetActive(true);
        }
    }
}
