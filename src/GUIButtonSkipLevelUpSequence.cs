/// <summary>
/// Forwards any pointer click on this element to the level-up sequence's skip handling.
/// </summary>
public class GUIButtonSkipLevelUpSequence : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        GUILevelUpSequence.Instance.SkipButtonPressed();
    }
}
