/*
 * Exposes the localization components found on its own GameObject through static fields, and turns
 * the inspector's SelectedLanguage into a code string stored in currentLanguage.
 */
using UnityEngine;

public class GoogleFuSingleton : MonoBehaviour {

    public static Google2u.LocalizationDB localizationDB;
    public static Google2u.CharacterClassLocalizationDB characterClassLocalizationDB;

    /// <summary>
    /// Entries must stay in the same order as the Languages enum, since SetLanguage indexes this
    /// array with the enum's integer value. An enum member with no matching entry would throw.
    /// </summary>
    private string[] langauges = new string[] { "en", "fr", "it", "es", "de" };

    public Languages SelectedLanguage;
    public enum Languages
    {
        EN,
        FR,
        IT,
        ES,
        DE
    }

    public static string currentLanguage;

    private static GoogleFuSingleton _instance;

    public static GoogleFuSingleton Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GoogleFuSingleton)) as GoogleFuSingleton;
            }

            return _instance;
        }
    }

    void Awake()
    {
        gameObject.name = "GOOGLEFU";

        localizationDB = gameObject.GetComponent<Google2u.LocalizationDB>();
        characterClassLocalizationDB = gameObject.GetComponent<Google2u.CharacterClassLocalizationDB>();
        SetLanguage();
    }

    public void SetLanguage()
    {
        currentLanguage = langauges[(int)SelectedLanguage];
    }
}
