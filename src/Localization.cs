/*
 * Picks a language code from the device's system language once, at construction, and loads the
 * given XML text into a LocalizationModel for that language. GetLockit then looks up strings by id
 * in that model.
 */
using UnityEngine; // Application.systemLanguage

public class Localization
{
    private LocalizationModel localizationModel;
    /// <summary>
    /// The language is fixed here; a later change of system language has no effect on this
    /// instance.
    /// </summary>
    public Localization (string localizationText)
    {
        localizationModel = new LocalizationModel(DefaultPlayerLanguage);
        localizationModel.Setup(localizationText);
    }

    public string GetLockit (string id)
    {
        // Ids that are not found come back as "#" followed by the id, so missing strings show up
        // in the UI.
        return localizationModel.GetLockit(id);
    }

    static public string DefaultPlayerLanguage
    {
        get
        {
            // Stays "en" for any SystemLanguage value the switch does not list.
            string languageCode = "en";
            // Get SystemLanguage
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Afrikaans: languageCode = "AF"; break;
                case SystemLanguage.Arabic: languageCode = "AR"; break;
                case SystemLanguage.Basque: languageCode = "EU"; break;
                case SystemLanguage.Belarusian: languageCode = "BY"; break;
                case SystemLanguage.Bulgarian: languageCode = "BG"; break;
                case SystemLanguage.Catalan: languageCode = "CA"; break;
                case SystemLanguage.Chinese: languageCode = "ZH"; break;
                case SystemLanguage.Czech: languageCode = "CS"; break;
                case SystemLanguage.Danish: languageCode = "DA"; break;
                case SystemLanguage.Dutch: languageCode = "NL"; break;
                case SystemLanguage.English: languageCode = "EN"; break;
                case SystemLanguage.Estonian: languageCode = "ET"; break;
                case SystemLanguage.Faroese: languageCode = "FO"; break;
                case SystemLanguage.Finnish: languageCode = "FI"; break;
                case SystemLanguage.French: languageCode = "FR"; break;
                case SystemLanguage.German: languageCode = "DE"; break;
                case SystemLanguage.Greek: languageCode = "EL"; break;
                case SystemLanguage.Hebrew: languageCode = "IW"; break;
                case SystemLanguage.Hungarian: languageCode = "HU"; break;
                case SystemLanguage.Icelandic: languageCode = "IS"; break;
                case SystemLanguage.Indonesian: languageCode = "IN"; break;
                case SystemLanguage.Italian: languageCode = "IT"; break;
                case SystemLanguage.Japanese: languageCode = "JA"; break;
                case SystemLanguage.Korean: languageCode = "KO"; break;
                case SystemLanguage.Latvian: languageCode = "LV"; break;
                case SystemLanguage.Lithuanian: languageCode = "LT"; break;
                case SystemLanguage.Norwegian: languageCode = "NO"; break;
                case SystemLanguage.Polish: languageCode = "PL"; break;
                case SystemLanguage.Portuguese: languageCode = "PT"; break;
                case SystemLanguage.Romanian: languageCode = "RO"; break;
                case SystemLanguage.Russian: languageCode = "RU"; break;
                case SystemLanguage.SerboCroatian: languageCode = "SH"; break;
                case SystemLanguage.Slovak: languageCode = "SK"; break;
                case SystemLanguage.Slovenian: languageCode = "SL"; break;
                case SystemLanguage.Spanish: languageCode = "ES"; break;
                case SystemLanguage.Swedish: languageCode = "SV"; break;
                case SystemLanguage.Thai: languageCode = "TH"; break;
                case SystemLanguage.Turkish: languageCode = "TR"; break;
                case SystemLanguage.Ukrainian: languageCode = "UK"; break;
                // Unknown is mapped explicitly to the same code as the default.
                case SystemLanguage.Unknown: languageCode = "EN"; break;
                case SystemLanguage.Vietnamese: languageCode = "VI"; break;
            }
            // The codes are written in upper case and lowered here. For example, German gives "DE"
            // and then "de", which must match the XML's language element names exactly, since the
            // model compares them case-sensitively.
            return languageCode.ToLower();
        }
    }
}
