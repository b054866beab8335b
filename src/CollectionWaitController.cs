/*
 * Singleton that shows or hides the attach object; Awake shows it, so it stays visible until
 * something calls SetWait(false).
 */
using UnityEngine;

public class CollectionWaitController : MonoBehaviour
{
	private static CollectionWaitController _instance;
	public static CollectionWaitController Instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType(typeof(CollectionWaitController)) as CollectionWaitController;
			return _instance;
		}
	}

	public GameObject attach;

	// Use this for initialization
	void Awake () 
	{
		SetWait(true);
	}
	
	public void SetWait(bool mode)
	{
		attach.SetActive(mode);
	}
}
