/*
 * One button per player count. It is colored orange when Control.PLAYERS equals its players value
 * and blue otherwise, and it is disabled on menu entry when fewer characters exist than it needs.
 * On click it sets the player count and asks its sibling buttons to recolor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class GUI_GameModePlayerSelection : MonoBehaviour, IPointerClickHandler
{
    private Button button;
    private ColorBlock colorBlock;
    public int players = 2;
    void Awake()
    {
        button = GetComponent<Button>();
        // ColorBlock is a struct, so this is a copy; edits take effect only when PlayersMatch
        // writes it back to button.colors.
        colorBlock = button.colors;
        PlayersMatch();
    }
    public void OnEnterMenu()
    {
        // OnEnterMenu can arrive by broadcast before Awake has cached the button and its colors, so
        // they are fetched here if missing.
        if (button == null)
        {
            button = GetComponent<Button>();
            colorBlock = button.colors;
        }
        // With totalCharacters 3, for example, a button with players 4 becomes non-interactable.
        if (CharacterClassData.Instance.totalCharacters < players)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
        PlayersMatch();
    }
    private void PlayersMatch()
    {
        if (Control.PLAYERS == players)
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
        button.colors = colorBlock;
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!button.interactable) { return; }
        GUIModeMenuManager.Instance.ChangePlayers(players);
        // Broadcasting from the parent reaches this button and its siblings, so only the button
        // now matching Control.PLAYERS turns orange.
        transform.parent.gameObject.BroadcastMessage("PlayersMatch");
    }
}
