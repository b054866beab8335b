/*
 * When ManualEnable is called after the collection has been visited, hides the question-mark
 * bubble and removes this component.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class GUI_CardCollectionOnBoarding : MonoBehaviour 
{
	public GameObject collectionBubble; //the question mark bubble 

	void Start () 
	{
	}
		
	public void ManualEnable()
	{		
		Debug.Log ("OnEnable");
		if (OptionsManager.collectionVisited == true)
		{
			collectionBubble.SetActive (false);
			// Destroy removes only this component, at the end of the frame, so the rest of the
			// method still runs.
			Destroy (this);
		}

		if( CharacterClassData.Instance == null ) 
		{
            return;
		}			
	}

}
