/*
 * Stretches the parent RectTransform horizontally when a card refreshes, restoring its original
 * offsets while the card's class is not fully unlocked.
 */
using UnityEngine;

public class CardOffsets : MonoBehaviour 
{
	RectTransform rectTrans;
	CollectorsCard myCard;
	
	RectTransform newRectTrans;

	Vector2 storeOffsetMin;
	Vector2 storeOffsetMax;

	// Use this for initialization
	void Awake () 
	{
		rectTrans = transform.parent.GetComponent<RectTransform>();

		storeOffsetMin = rectTrans.offsetMin;
		storeOffsetMax = rectTrans.offsetMax;


		myCard = GetComponent<CollectorsCard>();
	}

	Vector2 tmp;

	bool doOffset;

	public void RefreshCard()
	{		
		doOffset = true;

		if(myCard.mother != null && !PresentsBank.Instance.FullClassUnlocked(myCard.mother.characterClass))
		{
			doOffset = false;
		}


		// Only the x parts are zeroed, so offsetMin (12, 4) becomes (0, 4); a card with no mother
		// always takes this path.
		if(doOffset)
		{
			tmp = rectTrans.offsetMax;
			tmp.x = 0;
			rectTrans.offsetMax = tmp;
			
			tmp = rectTrans.offsetMin;
			tmp.x = 0;
			rectTrans.offsetMin = tmp;


		}
		else
		{
			rectTrans.offsetMin = storeOffsetMin;
			rectTrans.offsetMax = storeOffsetMax;
		}
	}
}
