/*
 * Shows timed messages: ShowMessage writes text in the default or a given colour and asks the
 * sibling UpdateTimer to call HideText after the duration. Instance finds the scene's GUIMessenger
 * when none is cached.
 */
using UnityEngine;
using TMPro;

public class GUIMessenger : MonoBehaviour
{
	private UpdateTimer	update;
	private TextMeshProUGUI		tm;

	private static GUIMessenger _instance;
	private Color32	defaultColor;
	private bool initialised;

	public static GUIMessenger Instance
	{
		get
		{
			if (_instance == null)
				_instance = GameObject.FindObjectOfType(typeof(GUIMessenger)) as GUIMessenger;

			return _instance;
		}
	}
	
	void Awake()
	{
		Init();
	}

	void Init()
	{
		update = GetComponent<UpdateTimer>();
		tm = GetComponent<TextMeshProUGUI>();
		defaultColor = tm.color;
		initialised = true;
	}

	public void HideText()
	{
		// HideText can run before Awake has cached the components, so it initialises on demand.
		if (tm == null)
			Init();

		tm.text = string.Empty;
	}

	public void ShowMessage(string msg, float duration)
	{
		// Messages arriving before Awake has run Init are dropped.
		if (!initialised)
			return;

		tm.color = defaultColor;
		tm.text = msg;

		update.SetNextFunction("HideText", duration);
	}
	
	public void ShowMessage(string msg, float duration, Color32 col)
	{
		if (!initialised)
			return;

		tm.color = col;
		tm.text = msg;
		
		update.SetNextFunction("HideText", duration);
	}
}
