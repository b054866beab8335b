using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;
using TMPro;

//Make a new, quick fix - generater code	
public class PlaceCardSets : MonoBehaviour {

	[SerializeField]
	float[] specialsHeight = new float[7]{-400, -400, -400, -230, -280, -350, -350}; //add height for specelas in the list aboe
	
	public CardSet cardSetPrefab;							//Prefab we want to clone
	public static List<CardSet> cardSetList;
	
	public GameObject[] specialsObjects;
	
	CardSet tmpSet;
	GameObject go;
	CharacterClassDataSet cdSet;

	float height = -400f;									//cardSet height

	float positionY = 70;									//take space for new non-avatar gui here
	
	public string insertName = "insert_";					//This is replaced by a number - so we can insert a wp
	/// <summary>
	/// Entries are either "insert_N", which places specialsObjects[N], or a
	/// MaterialProvider.AVATARGROUPS name that Enum.Parse must accept, or it throws.
	/// </summary>
	public string[] showOrder = new string[20];				//insert_0 = ad...
	
	public MaterialProvider.AVATARGROUPS nameHelper;		// < tmp solution
	public bool cardsPlaced;
	public static float FIRSTCARDSET;
	public static float LASTCARDSET;
	
	public List<int> classOrder;
	public int highestClass;
	
	public GameObject hider;
	
	static PlaceCardSets _instance;
	
	public static PlaceCardSets Instance {
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(PlaceCardSets)) as PlaceCardSets;


				
			}
			return _instance;
		}
	}
	
	public void Init(){
		// Zero marks "not yet set", so the first placed card set records its position.
		FIRSTCARDSET = 0.0f;
		PlaceSets();
		cardsPlaced = true;
	}

	public void LoadGameRefresh(){
		// cardSetList is static and only built in PlaceSets, so this throws before Init.
		for(int i = 0, j = cardSetList.Count; i < j; i++){
			cardSetList[i].RefreshAllCards();
		}
	}
		
	//Place a set:
	void PlaceSets(){
		
		cardSetList = new List<CardSet>();		//Overall list of all cardsets
		classOrder = new List<int>();
		
		//Calculate the size of the rectransform	- the plus is to scroll around the bottom a bit the last 50 is padding
		float height = 0;


		for(int i = 0; i < specialsHeight.Length; i++)
		{
			height += specialsHeight[i];
		}
		height+=positionY;

		// Sizing assumes each special appears once; with 20 slots and 7 specials: -2715 + 70 + 13
		// × -400 - 200 = -8045, so sizeDelta.y is 8045.
		for(int i = 0; i < showOrder.Length-specialsHeight.Length; i++)
		{
			height += this.height;
		}

		height+=this.height*(0.5f);	//add extra padding so we dont feel the rubberband effect on the end of the scroller

		RectTransform rt = GetComponent<RectTransform>();
		// Heights are negative going down, so the sign is flipped to give a positive content
		// height.
		rt.sizeDelta = new Vector2(rt.sizeDelta.x, -height);
		
		for(int i = 0; i < showOrder.Length; i++)
		{	
			
			if(showOrder[i].Contains("insert_")){					// << Insert a gameobject instead of a cardset
				string s = showOrder[i];
				// Reads the digits after the 7-character "insert_" prefix, so "insert_3" gives 3.
				int orderNumber = int.Parse(s.Substring(7,s.Length-7));
				go = Instantiate(specialsObjects[orderNumber]);
				go.transform.SetParent(this.transform, false);
				go.transform.localPosition = new Vector3(0, positionY, 0);
				
				if(showOrder[i] == "insert_1"){
					// Only the "insert_1" special adds an entry to classOrder, with class 18.
					classOrder.Add(18);
				}
				
				// positionY is a field and is never reset, so calling Init again places the sets
				// further down.
				positionY+=specialsHeight[orderNumber];
			}
			else{													
				MaterialProvider.AVATARGROUPS character = (MaterialProvider.AVATARGROUPS)System.Enum.Parse(typeof(MaterialProvider.AVATARGROUPS), showOrder[i].ToString());
				cdSet = CharacterClassData.characterClasses[(int)character];
				classOrder.Add(cdSet.classId);
				go = Instantiate(cardSetPrefab.gameObject);
				go.transform.SetParent(this.transform, false);
				go.transform.localPosition = new Vector3(0, positionY, 0);
				
				tmpSet = go.GetComponent<CardSet>();
				tmpSet.characterClass = cdSet.classId;
				
				cardSetList.Add(tmpSet);
				
				LASTCARDSET = go.GetComponent<RectTransform>().anchoredPosition.y;
				
				// FIRSTCARDSET stays 0 if the first set sits exactly at y 0, and the next set is
				// then taken as the first.
				if(FIRSTCARDSET == 0){
					FIRSTCARDSET = LASTCARDSET;
				}
				
				positionY+=this.height;
			}
		}
	}
}
