/*
 * On tap, ends character selection mode, can preselect the class of the first available unlock and
 * record the onboarding bubble click, then opens the card collection.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUI_ToCardCollection : MonoBehaviour, IPointerClickHandler
{
	public bool showClassOnEnter;
	public bool setCollectionOnboardingFlag;

	public void OnPointerClick ( PointerEventData eventData )
	{
		// grt rid of ghosts on th epicker...
		GameCharacterSelectionManager.Instance.DisableCharacterSelectionMode();
		
		// Only a null check guards the index, so the list must hold at least one entry.
		if (showClassOnEnter == true && CharacterBank.AVAILABLEUNLOCK != null)
			GuiCardCollection.SetClassToShow( (int)CharacterBank.AVAILABLEUNLOCK[0] );

		if (setCollectionOnboardingFlag == true)
			GUI_BubbleTipsManager.Instance.CollectionBubbleClick();

		ScenesManager.Instance.ToCardCollection();
	}
}
