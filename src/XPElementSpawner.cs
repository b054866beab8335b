/*
 * Fills a scroll list with one XPListElement per XP level and, each time it is enabled, scrolls to
 * the player's current level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class XPElementSpawner : MonoBehaviour
{
	public ScrollRect scrollRect;

	private List<XPListElement> elementList;
	public GameObject elementPrefab;
	private XPListElement element;

	private GameObject go;

	private bool initialised;

	private int numberOfXpLevels;

	//lets first element spawn on awake, then readjust scroll posit
	private bool doReadjust;

	private static XPElementSpawner _instance;

	public static XPElementSpawner Instance {
		get {
			if (_instance == null) {
				// The instance is found lazily by scene search on first access.
				_instance = FindObjectOfType (typeof(XPElementSpawner)) as XPElementSpawner;
			}
			return _instance;
		}
	}

	private float scrollPos;

	void OnEnable ()
	{
		doReadjust = true;
	}

	void Update ()
	{
		if (doReadjust) {
			// For example, if GetLevelAmount returns 10, numberOfXpLevels is 9, and XPLevel 3
			// gives 1 - 3.001/9.001 ≈ 0.667. Any value above 0.85 snaps to the top.
			scrollPos = 1.0f - (XPLevelManager.XPLevel + 0.001f) / (numberOfXpLevels + 0.001f);

			if (scrollPos > 0.85f)
				scrollPos = 1;
			scrollRect.verticalNormalizedPosition = scrollPos;
			doReadjust = false;
		}
	}

	void Start ()
	{
		elementList = new List<XPListElement> ();

		initialised = true;

		numberOfXpLevels = XPLevelManager.Instance.GetLevelAmount () - 1;
		// Builds elements for levels 1 to numberOfXpLevels - 1; each one is parented without
		// keeping world position so the layout places it.
		for (int lp = 1; lp < numberOfXpLevels; lp++) {
			go = Instantiate (elementPrefab);
			go.transform.SetParent (transform, false);
			element = go.GetComponent<XPListElement> ();
			elementList.Add (element);
			element.RefreshElement (lp);
		}

	}


}
