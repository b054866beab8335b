/*
 * Keeps a list of TranslatedText components and pushes localized strings into them, and also
 * offers static lookups against GoogleFuSingleton's localization tables. Registering a text runs
 * its lookup at once, and SetLanguage changes the selected language and then looks up every
 * registered text again. Lookups fall back to the id itself when no row matches.
 * GetRandomUITranslation collects the base id and its numbered variants and returns one of them.
 */
using Google2u;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TranslationManager : MonoBehaviour
{
    private List<TranslatedText> texts = new List<TranslatedText>();

    // singleton pattern
    public static TranslationManager Instance { get; private set; }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            RegisterExistingTexts();
        }
        else
        {
            // Only the component is destroyed, not its GameObject, and the duplicate never
            // registers any texts.
            Destroy(this);
        }
    }

    void RegisterExistingTexts()
    {
        // FindObjectsOfType returns only active objects, so inactive texts have to call
        // RegisterText themselves to be tracked.
        TranslatedText[] translatedTexts = FindObjectsOfType<TranslatedText>();

        foreach (TranslatedText translatedText in translatedTexts)
        {
            RegisterText(translatedText);
        }
    }

    void OnDestroy()
    {
        // A later instance removed in Awake leaves the kept one in place.
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void RegisterText(TranslatedText text)
    {
        // Registering the same text twice does nothing and does not repeat the lookup;
        // unregistering an unknown text does nothing either.
        if (!texts.Contains(text))
        {
            texts.Add(text);
            LookupTranslation(text);
        }
    }

    public void UnregisterText(TranslatedText text)
    {
        if (texts.Contains(text))
        {
            texts.Remove(text);
        }
    }

    void LookupTranslation(TranslatedText text)
    {
        text.SetTranslatedText(GetUITranslation(text.translationId));
    }

    public static string GetUITranslation(string translationId)
    {
        // With no localization table loaded the result is an empty string, while a missing row
        // gives back the id.
        if(GoogleFuSingleton.localizationDB == null)
        {
            return string.Empty;
        }

        if (GoogleFuSingleton.localizationDB.rowNames.Contains(translationId))
        {
            Google2u.LocalizationDBRow row = GoogleFuSingleton.localizationDB.GetRow(translationId);

            if (row != null)
            {
                return row.GetStringForLanguage(GoogleFuSingleton.Instance.SelectedLanguage);
            }
            else
            {
                return translationId;
            }
        }
        else
        {
            return translationId;
        }
    }

    /// <summary>
    /// Reports whether a row was found, and sets translation to the id whenever it returns false.
    /// </summary>
    public static bool TryGetUITranslation(string translationId, out string translation)
    {
        if (GoogleFuSingleton.localizationDB.rowNames.Contains(translationId))
        {
            Google2u.LocalizationDBRow row = GoogleFuSingleton.localizationDB.GetRow(translationId);

            if (row != null)
            {
                translation = row.GetStringForLanguage(GoogleFuSingleton.Instance.SelectedLanguage);
                return true;
            }
            else
            {
                translation = translationId;
                return false;
            }
        }
        else
        {
            translation = translationId;
            return false;
        }
    }

    public static string GetRandomUITranslation(string translationId)
    {
        // With rows "greet", "greet_0" and "greet_1" but no "greet_2", the list ends up with three
        // strings. The base row is optional, but variants must be numbered from _0 with no gaps,
        // because the scan stops at the first missing index.
        List<string> randomTexts = new List<string>();

        {
            string translation;
            if (TryGetUITranslation(translationId, out translation))
            {
                randomTexts.Add(translation);
            }
        }

        int idx = 0;

        while (true)
        {
            string translation;
            if (TryGetUITranslation(translationId + "_" + idx, out translation))
            {
                randomTexts.Add(translation);
            }
            else
            {
                break;
            }

            idx++;
        }

        string text = randomTexts.GetRandom();
        // If GetRandom yields null, the id itself is returned.
        return text != null ? text : translationId;
    }

    public static string GetUITranslation(string translationId, Dictionary<string, string> parameters)
    {
        // Parameters are substituted after translation, so the placeholders must appear in the
        // translated string.
        return GetUITranslation(translationId).ReplaceParameters(parameters);
    }

    public static string GetRandomUITranslation(string translationId, Dictionary<string, string> parameters)
    {
        return GetRandomUITranslation(translationId).ReplaceParameters(parameters);
    }

    /// <summary>
    /// Reads the character class table instead of the UI table, with the same fallback to the id.
    /// </summary>
    public static string GetCharacterTranslation(string translationId)
    {
        string translation;
        if (GoogleFuSingleton.characterClassLocalizationDB.rowNames.Contains(translationId))
        {
            Google2u.CharacterClassLocalizationDBRow row = GoogleFuSingleton.characterClassLocalizationDB.GetRow(translationId);

            if (row != null)
            {
                translation = row.GetStringForLanguage(GoogleFuSingleton.Instance.SelectedLanguage);
            }
            else
            {
                translation = translationId;
            }
        }
        else
        {
            translation = translationId;
        }

        return translation;
    }

    public void LanguageChanged()
    {
        // Changing texts during this loop would throw, so SetTranslatedText must not register or
        // unregister texts.
        foreach (TranslatedText text in texts)
        {
            LookupTranslation(text);
        }
    }

    public void SetLanguage(GoogleFuSingleton.Languages language)
    {
        // The language is set before the refresh, so every lookup uses the new value.
        GoogleFuSingleton.Instance.SelectedLanguage = language;
        LanguageChanged();
    }
}
