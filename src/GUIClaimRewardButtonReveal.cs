/// <summary>
/// Places a claim-reward button for the current reveal class. Awake, Activated and RevealDone park
/// it far off screen. Each frame, Update hides it again while no class-complete reward is
/// available. Otherwise it moves the button to the portrait or landscape position whenever the
/// orientation flips or Activated has asked for a fresh placement. forcePortrait keeps the portrait
/// position in either orientation; in landscape the flag then differs from the real orientation, so
/// the position is reassigned every frame.
/// </summary>
public class GUIClaimRewardButtonReveal : UnityEngine.MonoBehaviour
{
    private UnityEngine.RectTransform rectTrans;

    private bool teaserActive = false;

    public bool forcePortrait = false;
    public bool hasPortraitPlacing = false;
    public bool isNeeded = true;

    public UnityEngine.Vector3 portraitPlacing = new UnityEngine.Vector3(0f, -240f, 0f);
    public UnityEngine.Vector3 landscapePlacing = new UnityEngine.Vector3(381f, 90f, 0f);

    private bool changeNeeded = true;

    private void Awake()
    {
        rectTrans = GetComponent<UnityEngine.RectTransform>();
        Hide();
    }

    // move off screen
    private void Hide()
    {
        rectTrans.localPosition = new UnityEngine.Vector3(-5000f, -5000f, -5000f);
    }

    public void Activated()
    {
        Hide();
        changeNeeded = true;
    }

    // no card, or next class maybe
    public void RevealDone()
    {
        Hide();
    }

    private void Update()
    {
        // check if still conditions
        if (!PresentsBank.Instance.ClassCompleteRewardAvailable((int)RevealCard.revealClass))
        {
            Hide();
            return;
        }

        if (hasPortraitPlacing != ScreenOrientationManager.Instance.isPortrait || changeNeeded)
        {
            hasPortraitPlacing = ScreenOrientationManager.Instance.isPortrait;
            if(forcePortrait)
            {
                hasPortraitPlacing = true;
            }
            changeNeeded = false;
            if (hasPortraitPlacing)
            {
                rectTrans.localPosition = portraitPlacing;
            }
            else
            {
                rectTrans.localPosition = landscapePlacing;
            }
        }
    }
}
