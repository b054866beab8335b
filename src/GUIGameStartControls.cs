/// <summary>
/// Works only on the start screen and polls input each frame: Space or the Start button starts the
/// game, and HomeSelect toggles the score mode.
/// </summary>
public class GUIGameStartControls : UnityEngine.MonoBehaviour
{
    private void Update()
    {
        if (Control.Instance.mode == Control.State.startscreen)
        {
            // space
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space) || UnityEngine.Input.GetButtonDown("Start"))
            {
                // Control script
                Control.Instance.StartGame();
            }

            if (UnityEngine.Input.GetButtonDown("HomeSelect"))
            {
                Control.Instance.ToggleScoreMode();
            }
        }
    }
}
