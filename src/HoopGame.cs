using UnityEngine;

/// <summary>
/// The basketball hoop (with its BasketballTrigger); it is shown only while the basketball mode runs.
/// </summary>
public class HoopGame : MonoBehaviour
{
	static private HoopGame _instance;
	static public HoopGame Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(HoopGame)) as HoopGame;
			}
			return _instance;
		}
	}

	public GameObject hoop;

	void Awake()
	{
		HideHoop();
	}

	public void ShowHoop()
	{
		hoop.SetActive(true);
	}

	public void HideHoop()
	{
		hoop.SetActive(false);
	}
}
