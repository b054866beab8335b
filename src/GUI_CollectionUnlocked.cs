/*
 * Shows collection progress as unique/possible characters plus a translated label, for example
 * "12/40 …". Update polls the unique count and rebuilds the text only when it differs from the
 * cached value.
 */
using TMPro;
using UnityEngine;

public class GUI_CollectionUnlocked : MonoBehaviour
{
	private TextMeshProUGUI tmPro;

	private int localUnlocks;

	private void Awake()
	{
		tmPro = GetComponent<TextMeshProUGUI>();
		SetUnlocks();
	}

	private void SetUnlocks()
	{
		tmPro.text = CharacterClassData.Instance.totalUniqueCharacters + "/" + CharacterClassData.Instance.totalPossibleCharacters + " " + TranslationManager.GetUITranslation("collection_GUI_charactersUnlocked");
		localUnlocks = CharacterClassData.Instance.totalUniqueCharacters;
	}

	private void Update()
	{
		if (localUnlocks != CharacterClassData.Instance.totalUniqueCharacters)
		{
			SetUnlocks();
		}
	}
}
