using UnityEngine;

/// <summary>
/// The warning sign shown while a slow wave runs; the slow-speed-mode part marks a wave that mixes
/// slow and fast vehicles.
/// </summary>
public class SnailSignManager : MonoBehaviour
{
	static private SnailSignManager _instance;
	static public SnailSignManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(SnailSignManager)) as SnailSignManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The snail sign itself and the "slow and fast" addition to it.
	/// </summary>
	public GameObject snailSign;
	public GameObject slowSpeedSign;

	public bool signShown;
	public bool slowSpeedMode;

	void Awake()
	{
		SetSnailSign(false);
	}

	/// <summary>
	/// Hiding the sign also ends the slow speed mode.
	/// </summary>
	public void SetSnailSign(bool show)
	{
		signShown = show;
		if (!show)
			slowSpeedMode = false;
		snailSign.SetActive(show);
		slowSpeedSign.SetActive(show && slowSpeedMode);
	}

	public void SetSlowSpeedMode(bool mixed)
	{
		slowSpeedMode = mixed;
		slowSpeedSign.SetActive(signShown && slowSpeedMode);
	}
}
