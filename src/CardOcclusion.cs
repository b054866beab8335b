/*
 * Caches this object's direct children at Start and switches them all on or off through SetMode
 * when SetSetVisibility arrives, for example from ColliderCardVisibility triggers. While doNotUse
 * is true, SetMode returns at once and leaves the children as they are. ForceRefreshCard sends
 * RefreshCard and RefreshRibbon down each child.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardOcclusion : MonoBehaviour
{
	List<GameObject> childs;

	public CardSet cardset;
	private Transform trans;
	private Transform hider;
	bool doNotUse = true;

	Vector3 startAnchoredPosition;

	void Start()
	{
		trans = transform;

		hider = GuiCardCollection.Instance.hider;


		GetGameObjects();
		SetMode(false);
		cardset = GetComponent<CardSet>();
	}
	
	void GetGameObjects()
	{		
		childs = new List<GameObject>();
		
		for (int i = 0; i < transform.GetChildCount (); i++) 
		{
			childs.Add(transform.GetChild(i).gameObject);
		}
	}
	
	void SetMode(bool mode)
	{
		if(doNotUse) return;

		if(!mode) // hide it
		{
				foreach (GameObject child in childs) 
				{
					child.SetActive(false);
				}
			
		}
		else //restore it
		{
			foreach (GameObject child in childs) 
			{
				child.SetActive(true);
			}
		}
	}


	public void SetSetVisibility(bool mode)
	{
		SetMode(mode);
	}



	/// <summary>
	/// Needs Start to have run, since childs is null before that.
	/// </summary>
	public void ForceRefreshCard()
	{
		foreach (GameObject child in childs) 
		{
			child.BroadcastMessage("RefreshCard",SendMessageOptions.DontRequireReceiver);
			child.BroadcastMessage("RefreshRibbon",SendMessageOptions.DontRequireReceiver);
		}
	}
}
