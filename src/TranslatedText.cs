using TMPro;
using UnityEngine;

/// <summary>
/// A label whose text comes from the localisation DB: TranslationManager looks up translationId and
/// pushes the text for the selected language into the TextMeshPro text on this object.
/// </summary>
public class TranslatedText : MonoBehaviour
{
	/// <summary>
	/// A key of the LocalizationDB (rowIds name); a key the DB lacks shows the key itself.
	/// </summary>
	public string translationId;

	private TMP_Text textMesh;

	/// <summary>
	/// Texts enabled before TranslationManager's Awake are collected by it; every later enable
	/// registers here, which also looks the text up again.
	/// </summary>
	void OnEnable()
	{
		if (TranslationManager.Instance != null)
		{
			TranslationManager.Instance.RegisterText(this);
		}
	}

	/// <summary>
	/// A disabled text is left out of language changes and gets a fresh lookup on its next enable.
	/// </summary>
	void OnDisable()
	{
		if (TranslationManager.Instance != null)
		{
			TranslationManager.Instance.UnregisterText(this);
		}
	}

	public void SetTranslatedText(string translation)
	{
		if (textMesh == null)
		{
			textMesh = GetComponent<TMP_Text>();
		}
		if (textMesh != null)
		{
			textMesh.text = translation;
		}
	}
}
