/*
 * Starts every listed GUI object inactive; AllGUIOn switches them all on or off together.
 */
using UnityEngine;

public class GUISelector : MonoBehaviour
{
	public GameObject[] guiList;

	void Awake ()
	{
		foreach(GameObject go in guiList)
		{
			go.SetActive(false);
		}
	}

	public void AllGUIOn(bool md)
	{
		foreach(GameObject go in guiList)
		{
			go.SetActive(md);
		}
	}
}
