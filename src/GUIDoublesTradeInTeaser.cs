/// <summary>
/// a blinking Avatar on the main menu that announce availability of a new card
/// </summary>
public class GUIDoublesTradeInTeaser : UnityEngine.MonoBehaviour
{
    private UnityEngine.RectTransform rectTrans;

    private bool teaserActive = false;

    /// <summary>
    /// Orientation the teaser was last placed for; Update compares it with the current orientation
    /// to detect a flip.
    /// </summary>
    public bool hasPortraitPlacing = false;
    /// <summary>
    /// Cleared by RefreshCard when there is nothing to announce; Update then leaves the teaser off
    /// screen.
    /// </summary>
    public bool isNeeded = true;

    private bool changeNeeded = true;

    private void Awake()
    {
        rectTrans = GetComponent<UnityEngine.RectTransform>();
    }

    /// <summary>
    /// Parks the teaser off screen, then lets RefreshCard decide; if it is still needed, the next
    /// Update places it.
    /// </summary>
    public void Activated()
    {
        changeNeeded = true;

        // sit centered there
        rectTrans.localPosition = new UnityEngine.Vector3(5000f, 5000f, 0f);
        RefreshCard();
    }

    /// <summary>
    /// whichAvt holds a class index, then an avatar index; returns true when that avatar's
    /// availability is 2 or more, so an availability of 1 gives false.
    /// </summary>
    private bool HasDoubles(int[] whichAvt)
    {
        // new one (or lost/regain last one again)
        if (CharacterClassData.characterClasses[whichAvt[0]].currentAvailability[whichAvt[1]] < 2)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Hides the teaser when a doubles trade-in isn't possible, when a class-complete reward is
    /// pending for the reveal class, or when no new card is available.
    /// </summary>
    public void RefreshCard()
    {
        // no more than 1 avatar or class reward available (or 1 card left)
        if (!CharacterBank.Instance.DoublesTradeInPossible() ||
            PresentsBank.Instance.ClassCompleteRewardAvailable((int)RevealCard.revealClass) ||
            !CharacterBank.Instance.NewCardAvailable())
        {
            rectTrans.localPosition = new UnityEngine.Vector3(5000f, 5000f, 0f);
            isNeeded = false;
            return;
        }
        isNeeded = true;
        changeNeeded = true;
    }

    private void Update()
    {
        if (hasPortraitPlacing != ScreenOrientationManager.Instance.isPortrait || changeNeeded)
        {
            hasPortraitPlacing = ScreenOrientationManager.Instance.isPortrait;
            changeNeeded = false;
            // Both flags are cleared before this check, so a teaser that isn't needed stays parked
            // until RefreshCard asks for a placement again.
            if (!isNeeded)
            {
                return;
            }            
            if (hasPortraitPlacing)
            {
                rectTrans.localPosition = new UnityEngine.Vector3(0f, -290f, 0f);
            }
            else
            {
                rectTrans.localPosition = new UnityEngine.Vector3(381f, 90f, 0f);
            }
        }
    }
}
