/// <summary>
/// Pauses the game, passing true to the pause call, whenever this element is clicked.
/// </summary>
public class GUIMissionMenuButtonInGame : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        GUIGamePause.Instance.PauseGame(true);
    }
}
