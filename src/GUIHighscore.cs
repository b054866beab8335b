/*
 * When GameStart runs, shows the translated record label followed by Control's high-score value;
 * Start caches the text component first.
 */
using UnityEngine;
using TMPro;

public class GUIHighscore : MonoBehaviour
{
    TextMeshProUGUI textType;

    void Start()
    {
        textType = GetComponent<TextMeshProUGUI>();
    }

    void GameStart()
    {
        textType.text = TranslationManager.GetUITranslation("generic_record") + " " + Control.Instance.checkHighScore;
    }
}
