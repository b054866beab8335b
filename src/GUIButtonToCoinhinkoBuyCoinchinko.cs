public class GUIButtonToCoinhinkoBuyCoinchinko : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IPointerClickHandler
{
    public virtual void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Sets the pachinko mode and paid flag before the scene switch so the new scene reads them
        // on load.
        PachinkoController.FORCEMODE = PachinkoController.Pachinko.setComplete;
        PachinkoController.paidDrop = true;
        ScenesManager.Instance.ToPachinkoBuy();
    }
}
