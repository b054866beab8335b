/*
 * Toggles a character-selection mode whose state lives in Persistence.CHARSELECTMODE. Enabling or
 * disabling writes that flag, recolors selectModeButton orange or blue, and sets blockInput, which
 * gates SelectCharacter. A selection records the slot in SELECTINGCHARACTER, blocks further
 * selections until the mode is enabled again, and opens the card collection on the first class in
 * avt. The mode starts disabled in Awake and is also disabled when the mode menu opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCharacterSelectionManager : MonoBehaviour
{
    public Button selectModeButton;
    private ColorBlock colorBlock;
    /// <summary>
    /// Slot index from the latest SelectCharacter call; it is static, so it can be read without an
    /// instance.
    /// </summary>
    public static int SELECTINGCHARACTER;

    private static GameCharacterSelectionManager _instance;
    public static GameCharacterSelectionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameCharacterSelectionManager)) as GameCharacterSelectionManager;
            }

            return _instance;
        }
    }

    private void Awake()
    {
        colorBlock = selectModeButton.colors;
        DisableCharacterSelectionMode();

    }
    /// <summary>
    /// Copies the button's colors again; Awake copied them before its SetButton.
    /// </summary>
    private void Start()
    {
        colorBlock = selectModeButton.colors;
    }
    public void ClickButton()
    {
        if (Persistence.CHARSELECTMODE)
        {
            DisableCharacterSelectionMode();
        }
        else
        {
            EnableCharacterSelectionMode();
        }
    }
    /// <summary>
    /// Reapplies the stored flag, bringing the button color and blockInput back in line with
    /// Persistence.CHARSELECTMODE.
    /// </summary>
    public void SetCharacterSelectMode()
    {
        if (Persistence.CHARSELECTMODE)
        {
            EnableCharacterSelectionMode();
        }
        else
        {
            DisableCharacterSelectionMode();
        }
    }
    private void OnEnable()
    {
    }
    private void SetButton(bool which)
    {
        if (which)
        {
            colorBlock.normalColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.orange];
            colorBlock.highlightedColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.orange];
            colorBlock.pressedColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.orange];
        }
        else
        {
            colorBlock.normalColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.blue];
            colorBlock.highlightedColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.blue];
            colorBlock.pressedColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.blue];
        }
        // colorMultiplier is forced to 1 so the palette colors show unscaled.
        colorBlock.colorMultiplier = 1;
        selectModeButton.colors = colorBlock;

    }
    bool blockInput;
    public void SelectCharacter(int which, int[] avt)
    {
        // Calls are ignored while the mode is disabled or after one selection; only
        // EnableCharacterSelectionMode clears blockInput.
        if (blockInput) { return; }
        SELECTINGCHARACTER = which;
        blockInput = true;

        GuiCardCollection.SetClassToShow(avt[0]);
        ScenesManager.Instance.ToCardCollection();
    }
    public void EnableCharacterSelectionMode()
    {
        blockInput = false;
        Persistence.CHARSELECTMODE = true;
        SetButton(Persistence.CHARSELECTMODE);
    }
    public void DisableCharacterSelectionMode()
    {
        blockInput = true;
        Persistence.CHARSELECTMODE = false;
        SetButton(Persistence.CHARSELECTMODE);
    }
}
