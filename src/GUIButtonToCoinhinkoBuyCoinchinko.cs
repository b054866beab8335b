public class GUIButtonToCoinhinkoBuyCoinchinko : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Sets the pachinko mode before the scene switch so the new scene reads it on load; only a
        // USE or a purchase arms the paid drop.
        PachinkoController.FORCEMODE = PachinkoController.Pachinko.setComplete;
        ScenesManager.Instance.ToPachinkoBuy();
    }
}
