/*
 * Shows one enlarged card and steps through the cards of each class, four per class, following
 * PlaceCardSets.classOrder. NextCard and PreviousCard update cardAvt, then TweenCards slides the
 * old card out and a pooled new one in, and UpdatePanel refreshes the info panels and the card.
 * All tweens carry the id "detailTween" so CleanCards can stop them before despawning.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;

public class CardDetailMain : MonoBehaviour
{
	/// <summary>
	/// Element 0 is the class id and element 1 the character within it, kept in 0 to 3 by NextCard
	/// and PreviousCard.
	/// </summary>
	public int[] cardAvt;
	CollectorsCardDetail outCard;
	CollectorsCardDetail newCard;

	public Transform cardPanel;
	public Transform cardPanelAttach;


	public Transform infoPanel;

	Tween tween;
	Tween tweenOut;

	public Ease tweenEase;
	public Ease tweenEaseOut;
	private Vector3 cardPanelStartPos;
	public float localXOffset;

	public float tweenTime = 0.5f;
	public float tweenTimeOut = 0.5f;
	bool cardFlip = false; //0 = front, 1 = back;

	public Transform button;
	private static CardDetailMain _instance;
	public static CardDetailMain Instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType(typeof(CardDetailMain)) as CardDetailMain;
			return _instance;
		}
	}

	void Awake()
	{
		cardPanelStartPos = cardPanel.localPosition;

		infoPanel.gameObject.SetActive(true);
	}

	CollectorsCardDetail[] allChildren;
	CollectorsCardDetail objClass;
	int currentClass;
	int idx;

	public void CleanCards()
	{
		// Killing without completing means no pending OnComplete despawn fires on a card that is
		// despawned below.
		DOTween.Kill("detailTween");

		allChildren = GetComponentsInChildren<CollectorsCardDetail>();
		foreach (var child in allChildren)
		{
			objClass = child.GetComponent<CollectorsCardDetail>();
			if (objClass != null)
			{
				objClass.Despawn();
			}
		}		
	}

	public void DetailIn()
	{
		newCard = PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.detailCard).gameObject.GetComponent<CollectorsCardDetail>();
		newCard.transform.SetParent(cardPanelAttach.transform,false);
		newCard.transform.eulerAngles = new Vector3(0,180,0);
		newCard.transform.localScale = new Vector3(2.462303f,2.462303f,2.462303f);

		UpdatePanel();

		newCard.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		newCard.transform.localPosition = cardPanelAttach.localPosition;



		tween = newCard.transform.DOScale(2.462303f,0.35f).SetEase(Ease.OutQuart).SetId("detailTween");
	}
	
	
	public void TweenCards(int Dir)
	{
		outCard = newCard;
		
		if (tween != null && tween.IsActive())
		{
			tween.Kill();
		}
		
		if (outCard != null)
		{
			// The method group binds to newCard before it is reassigned below, so the outgoing
			// card despawns itself when its slide ends.
			tweenOut = outCard.transform.DOLocalMoveX(Dir * localXOffset*3,tweenTimeOut).SetEase(tweenEaseOut).OnComplete(newCard.Despawn).SetId("detailTween");
		}
		
		newCard = PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.detailCard).gameObject.GetComponent<CollectorsCardDetail>();
		newCard.transform.SetParent(cardPanelAttach.transform,false);
		newCard.transform.eulerAngles = new Vector3(0,180,0);
		newCard.transform.localScale = new Vector3(2.462303f,2.462303f,2.462303f);
		
		UpdatePanel();
		
		// The new card enters from the opposite side; Dir 1 with localXOffset 100 starts it 300
		// units left of the attach point before sliding to local x 0.
		newCard.transform.localPosition = cardPanelAttach.localPosition + new Vector3(-Dir * localXOffset*3,0,0);
		
		
		tween = newCard.transform.DOLocalMoveX(0,tweenTime).SetEase(tweenEase).SetId("detailTween");
		
	}
	
	public void NextCard()
	{
		cardAvt[1]++;
		// Past the fourth character the index wraps to 0 and the class moves to the next in
		// classOrder, wrapping to the first; a class not in the list (IndexOf -1) also lands on
		// the first.
		if(cardAvt[1] > 3)
		{
			cardAvt[1] = 0;
			
			currentClass = cardAvt[0];
			idx =  PlaceCardSets.Instance.classOrder.IndexOf(currentClass);
			idx++;
			
			if(idx >= PlaceCardSets.Instance.classOrder.Count)
			{
				cardAvt[0] = PlaceCardSets.Instance.classOrder[0];
			}
			else
			{
				cardAvt[0] = PlaceCardSets.Instance.classOrder[idx];
			}
			RectTransScaler.Instance.FindClassSetWithId(cardAvt[0]);
		}

			
		TweenCards(1);
	}
	
	public void PreviousCard()
	{
		cardAvt[1]--;
		
		// Below 0 the index becomes 3 and the class steps back, wrapping to the last; a class not
		// in the list (IndexOf -1) also goes to the last.
		if(cardAvt[1] < 0)
		{
			cardAvt[1] = 3;
			
			currentClass = cardAvt[0];
			idx =  PlaceCardSets.Instance.classOrder.IndexOf(currentClass);
			idx--;

			if(idx < 0)
			{
				cardAvt[0] = PlaceCardSets.Instance.classOrder[PlaceCardSets.Instance.classOrder.Count-1];

			}
			else
			{
				cardAvt[0] = PlaceCardSets.Instance.classOrder[idx];
			}

		}
		RectTransScaler.Instance.FindClassSetWithId(cardAvt[0]);

		TweenCards(-1);
	}


	public void UpdatePanel()
	{
		// Receivers such as CardDetail_Info read cardAvt during this call, so it must already hold
		// the new card.
		BroadcastMessage("RefreshInfo",SendMessageOptions.DontRequireReceiver);

		newCard.InitCard(new int[]{cardAvt[0],cardAvt[1]});
		newCard.BroadcastMessage("DORestart",false,SendMessageOptions.DontRequireReceiver);
	}

}
