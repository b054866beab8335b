/*
 * On tap, selects the character pair of the last revealed card. It then starts the game from the
 * start screen, or reloads it from any other mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToGameFromReveal : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		CrewManager.Instance.SelectedCharacter( new int[]{ CharacterBank.Instance.lastCard[0],CharacterBank.Instance.lastCard[1] } ); // character you tapped on before presenting card reveal

		if (Control.Instance.mode == Control.State.startscreen)
			ScenesManager.Instance.ToGame();
		else
			NavigationFunctions.Instance.ReloadGame();
	}
}
