using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Settings : Singleton<Settings>
{
    /// <summary>
    /// Filled in Start from Player.Instance.settingsData; both toggle methods change this object
    /// and save it back, so they need Start to have run first.
    /// </summary>
    [HideInInspector] public SettingsData data;
    [HideInInspector] public SystemLanguage selectedLanguage;

    /// <summary>
    /// Keys are matched to the localization manager by enum name, so SystemLanguage.Polish
    /// corresponds to the string "Polish".
    /// </summary>
    [HideInInspector]
    public readonly Dictionary<SystemLanguage, Language> languages = new Dictionary<SystemLanguage, Language>
    {
        { SystemLanguage.Polish, new Language("PL", "Język polski") },
        { SystemLanguage.English, new Language("GB", "English language") },
        { SystemLanguage.Spanish, new Language("ES", "Idioma español") },
        { SystemLanguage.French, new Language("FR", "Langue fançaise") },
        { SystemLanguage.Russian, new Language("RU", "Pусский язык") },
        { SystemLanguage.German, new Language("DE", "Deutsche Sprache") },
        { SystemLanguage.Turkish, new Language("TR", "Türk dili") }
    };

    private readonly SystemLanguage defaultLanguage = SystemLanguage.English;

    private void Start()
    {
        data = Player.Instance.settingsData;

        // If the manager's current language matches no key, fall back to English and write it back
        // to the manager so both stay in step.
        var isAnyLanguage = languages.Any(x => x.Key.ToString() == I2.Loc.LocalizationManager.CurrentLanguage);
        if (isAnyLanguage)
        {
            selectedLanguage = languages.First(x => x.Key.ToString() == I2.Loc.LocalizationManager.CurrentLanguage).Key;
        }
        else
        {
            selectedLanguage = defaultLanguage;
            I2.Loc.LocalizationManager.CurrentLanguage = defaultLanguage.ToString();
        }
    }

    public bool IsSelectedLanguagePolish()
    {
        // Reads the manager's string, not selectedLanguage, so it reflects any change made
        // directly on the manager.
        return I2.Loc.LocalizationManager.CurrentLanguage == "Polish";
    }

    public void SetSelectedLanguage(SystemLanguage language)
    {
        I2.Loc.LocalizationManager.CurrentLanguage = language.ToString();
        selectedLanguage = language;
        // Refreshes the top bar's prestige display once the new language is active.
        TopBar.Instance.UpdatePrestige();
    }

    public void ToggleMusic()
    {
        data.isMusicOn = !data.isMusicOn;

        // Music playback follows the flipped flag before the whole settings object is saved.
        if (data.isMusicOn) Sounds.Instance.PlayMusic();
        else Sounds.Instance.StopMusic();

        Player.Instance.SaveSettings(data);
    }

    public void ToggleSound()
    {
        data.isSoundOn = !data.isSoundOn;
        // Only switching off acts at once; switching on just records the flag.
        if (!data.isSoundOn) Sounds.Instance.StopSounds();

        Player.Instance.SaveSettings(data);
    }
}
