using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The panel of one mission slot: what to do, how far along it is, a tick once done, and the lock
/// text (missionLevelNLocked) while the slot waits for an XP level. GUILevelUpSequence moves
/// panelRoot into its animation to show a completed mission; MissionManager puts it back.
/// </summary>
public class MissionPanel : MonoBehaviour
{
	/// <summary>
	/// The whole panel; this object when not set.
	/// </summary>
	public Transform panelRoot;
	public TextMeshProUGUI description;
	public TextMeshProUGUI progressText;
	public GameObject completeMark;
	/// <summary>
	/// The video-ad skip button, offered while the mission is open.
	/// </summary>
	public GameObject skipButton;
	/// <summary>
	/// Shown instead of content while the slot is locked.
	/// </summary>
	public GameObject lockedRoot;
	public GameObject contentRoot;
	public TextMeshProUGUI lockedText;

	/// <summary>
	/// The mission last shown here.
	/// </summary>
	private MissionBase shown;

	/// <summary>
	/// A panel shown again shows its mission as it is now, which may have changed while it was hidden.
	/// </summary>
	void OnEnable()
	{
		if (shown != null)
		{
			Refresh(shown);
		}
	}

	public void Refresh(MissionBase mission)
	{
		shown = mission;
		if (lockedRoot != null)
		{
			lockedRoot.SetActive(mission.isLocked);
		}
		if (contentRoot != null)
		{
			contentRoot.SetActive(!mission.isLocked);
		}
		if (mission.isLocked)
		{
			if (lockedText != null)
			{
				lockedText.text = TranslationManager.GetUITranslation("missionLevel" + mission.slot + "Locked",
					new Dictionary<string, string> { { "level", mission.unlockLevel.ToString() } });
			}
			return;
		}

		description.text = TranslationManager.GetUITranslation(mission.TranslationKey(),
			new Dictionary<string, string> { { "amount", mission.target.ToString() }, { "prop", mission.prop.ToString() } });
		progressText.text = mission.progress + "/" + mission.target;
		if (completeMark != null)
		{
			completeMark.SetActive(mission.isComplete);
		}
		if (skipButton != null)
		{
			skipButton.SetActive(!mission.isComplete);
		}
	}
}
