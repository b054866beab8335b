using UnityEngine;

/// <summary>
/// Applies the shadows option to the game light: shadowsOnMode when it is on, none when off.
/// </summary>
public class ShadowManager : MonoBehaviour
{
	static private ShadowManager _instance;
	static public ShadowManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(ShadowManager)) as ShadowManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The shadows the game light casts while the option is on.
	/// </summary>
	public LightShadows shadowsOnMode = LightShadows.Hard;

	/// <summary>
	/// The shadow mode now in use; EnvironmentManager reads it when it is enabled.
	/// </summary>
	public LightShadows shadowMode;

	void Awake()
	{
		shadowMode = OptionsManager.shadowsEnabled ? shadowsOnMode : LightShadows.None;
	}

	/// <summary>
	/// Reads the saved shadows option and applies it to the game light, if the scene has one.
	/// </summary>
	public void SetShadows()
	{
		shadowMode = OptionsManager.shadowsEnabled ? shadowsOnMode : LightShadows.None;
		if (EnvironmentManager.Instance != null)
			EnvironmentManager.Instance.SetLightsShadows(shadowMode);
	}

	/// <summary>
	/// Flips and saves the shadows option, then applies the new value.
	/// </summary>
	public void DoToggleShadows()
	{
		OptionsManager.shadowsEnabled = !OptionsManager.shadowsEnabled;
		SetShadows();
	}
}
