/*
 * Shows a mode banner: ShowMessage replays the DOTween animation, then sets text and colour. Start
 * asks Control to set the score-mode message, RibbonColor tints the ribbon, and Instance finds the
 * scene's GUIMode when none is cached.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class GUIMode : MonoBehaviour
{
	public DOTweenAnimation ani;
	public UnityEngine.UI.Image ribbon;


	private UpdateTimer	update;
	private TextMeshProUGUI		tm;

	private static GUIMode _instance;
	private Color32	defaultColor;

	public static GUIMode Instance
	{
		get
		{
			if (_instance == null)
				_instance = GameObject.FindObjectOfType(typeof(GUIMode)) as GUIMode;

			return _instance;
		}
	}

	void Awake()
	{
		Init();
	}

	public void RibbonColor(Color ribCol)
	{
		ribbon.color = ribCol;
	}

	void Init()
	{
		tm = GetComponent<TextMeshProUGUI>();
		defaultColor = tm.color;
	}

	void Start()
	{
		// Start runs after Awake, so the text and default colour are cached before Control is
		// asked for the message.
		if (Control.Instance != null)
			Control.Instance.SetScoreModeMessage();
	}

	public void HideText()
	{
		// HideText may run before Awake, so it initialises on demand.
		if (tm == null)
			Init();

		tm.text = string.Empty;
	}

	public void ShowMessage(string msg, float duration)
	{
		ani.DORestart(false);
		tm.color = defaultColor;
		tm.text = msg;
	}
	
	public void ShowMessage(string msg, float duration, Color32 col)
	{
		ani.DORestart(false);
		tm.color = col;
		tm.text = msg;
	}
}
