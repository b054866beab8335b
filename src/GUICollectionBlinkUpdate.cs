public class GUICollectionBlinkUpdate : UnityEngine.MonoBehaviour
{
    public EyeColor eyes;

    private void Awake()
    {
        // Schedules the first blink before Update starts calling BlinkUpdate.
        eyes.NextBlink();
    }

    private void Update()
    {
        if (eyes != null)
        {
            // eyeColor.last avatar must be still set!
            eyes.BlinkUpdate();
        }
    }
}
