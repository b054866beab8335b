/*
 * Hides its own object in Awake; once the object is active again, gives the text a random opaque
 * color every physics step.
 */
using UnityEngine;
using TMPro;

public class GUITMPColorCyclerInGame : MonoBehaviour
{
	private TextMeshProUGUI tm;

	void Awake()
	{
		tm = GetComponent<TextMeshProUGUI>();
		gameObject.SetActive(false);
	}

	void FixedUpdate()
	{
		tm.color = new Color( GRND.Range(0f,1.01f), GRND.Range(0f,1.01f), GRND.Range(0f,1.01f), 1f);
	}
}
