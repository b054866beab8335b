/*
 * On tap, selects the character pair shown in the card detail. It then starts the game from the
 * start screen, or reloads it from any other mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToGameFromDetail : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		CrewManager.Instance.SelectedCharacter( new int[]{ CardDetailMain.Instance.cardAvt[0],CardDetailMain.Instance.cardAvt[1] } ); // character you tapped on before going to card detail

		if (Control.Instance.mode == Control.State.startscreen)
			ScenesManager.Instance.ToGame();
		else
			NavigationFunctions.Instance.ReloadGame();
	}
}
