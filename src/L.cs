/*
 * Works out the player's language and turns text ids into localized strings. The language is
 * resolved lazily from a cached static value, then the saved player preference, then the device's
 * system language, and the result is cached. Lookups read per-language dictionaries from Model,
 * fall back to English when a language or an id is missing, and then fill in named placeholders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class L : Singleton<L> {

	private const string PREFS_KEY = "currentLang";
	/// <summary>
	/// Static, so the cached choice is held on the type rather than on the singleton instance; null
	/// means it is not yet resolved.
	/// </summary>
	private static string currentLang;

	/// <summary>
	/// Maps the system language to a code and lowercases it; for example SystemLanguage.German
	/// gives "DE" and then "de". Languages with no case keep the initial "en".
	/// </summary>
	static string DefaultPlayerLanguage {
		get {
			//check language
			string lang = "en";
			switch (Application.systemLanguage) {
                case     SystemLanguage.Afrikaans            : { lang = "AF"; break; }
                case     SystemLanguage.Arabic               : { lang = "AR"; break; }
                case     SystemLanguage.Basque               : { lang = "EU"; break; }
                case     SystemLanguage.Belarusian           : { lang = "BY"; break; }
                case     SystemLanguage.Bulgarian            : { lang = "BG"; break; }
                case     SystemLanguage.Catalan              : { lang = "CA"; break; }
                case     SystemLanguage.Chinese              : { lang = "ZH"; break; }
                case     SystemLanguage.Czech                : { lang = "CS"; break; }
                case     SystemLanguage.Danish               : { lang = "DA"; break; }
                case     SystemLanguage.Dutch                : { lang = "NL"; break; }
                case     SystemLanguage.English              : { lang = "EN"; break; }
                case     SystemLanguage.Estonian             : { lang = "ET"; break; }
                case     SystemLanguage.Faroese              : { lang = "FO"; break; }
                case     SystemLanguage.Finnish              : { lang = "FI"; break; }
                case     SystemLanguage.French               : { lang = "FR"; break; }
                case     SystemLanguage.German               : { lang = "DE"; break; }
                case     SystemLanguage.Greek                : { lang = "EL"; break; }
                case     SystemLanguage.Hebrew               : { lang = "IW"; break; }
                case     SystemLanguage.Hungarian            : { lang = "HU"; break; }
                case     SystemLanguage.Icelandic            : { lang = "IS"; break; }
                case     SystemLanguage.Indonesian           : { lang = "IN"; break; }
                case     SystemLanguage.Italian              : { lang = "IT"; break; }
                case     SystemLanguage.Japanese             : { lang = "JA"; break; }
                case     SystemLanguage.Korean               : { lang = "KO"; break; }
                case     SystemLanguage.Latvian              : { lang = "LV"; break; }
                case     SystemLanguage.Lithuanian           : { lang = "LT"; break; }
                case     SystemLanguage.Norwegian            : { lang = "NO"; break; }
                case     SystemLanguage.Polish               : { lang = "PL"; break; }
                case     SystemLanguage.Portuguese           : { lang = "PT"; break; }
                case     SystemLanguage.Romanian             : { lang = "RO"; break; }
                case     SystemLanguage.Russian              : { lang = "RU"; break; }
                case     SystemLanguage.SerboCroatian        : { lang = "SH"; break; }
                case     SystemLanguage.Slovak               : { lang = "SK"; break; }
                case     SystemLanguage.Slovenian            : { lang = "SL"; break; }
                case     SystemLanguage.Spanish              : { lang = "ES"; break; }
                case     SystemLanguage.Swedish              : { lang = "SV"; break; }
                case     SystemLanguage.Thai                 : { lang = "TH"; break; }
                case     SystemLanguage.Turkish              : { lang = "TR"; break; }
                case     SystemLanguage.Ukrainian            : { lang = "UK"; break; }
                case     SystemLanguage.Unknown              : { lang = "EN"; break; }
                case     SystemLanguage.Vietnamese           : { lang = "VI"; break; }
            }
			return lang.ToLower();
		}
	}

	/// <summary>
	/// Writes the preference and the cache only when the language differs; it does not reload any
	/// texts itself.
	/// </summary>
	public void ChangeLang(string lang) {
		if (lang != currentLang) {
			PlayerPrefs.SetString(PREFS_KEY, lang);
			L.currentLang = lang; 
		}
	}

	/// <summary>
	/// The first call fixes the value for later calls, so a saved preference wins over the system
	/// language and is read from PlayerPrefs only once.
	/// </summary>
	public string CurrentLang() {
		if (currentLang != null)
			return currentLang;
		else if (PlayerPrefs.HasKey(PREFS_KEY))
			return currentLang = PlayerPrefs.GetString(PREFS_KEY);
		else
			return currentLang = DefaultPlayerLanguage;
	}

	/// <summary>
	/// Requires an "en" entry in Model.langToLockit, because both fallbacks index it directly and a
	/// missing key throws. Params are name/value pairs: with the value "Win {n} coins" and the
	/// params "n", "5", the result is "Win 5 coins".
	/// </summary>
	public static string Loc(string id, params string[] param) {
		//get localized string, if it doesn't exist, then use "EN" value
		Dictionary<string, string> globalDict;
		string value = "";
		// An unknown current language falls back to the whole English dictionary.
		if (!Model.Get.langToLockit.TryGetValue(L.Get.CurrentLang(), out globalDict))
			globalDict = Model.Get.langToLockit["en"];

		// An id missing from the chosen language is retried in English; if it is absent there too,
		// value is left null.
		if (!globalDict.TryGetValue(id, out value))
			Model.Get.langToLockit["en"].TryGetValue(id, out value);

		//set parameters - pairs of name and value, "{name}" is replaced with value
		if (!string.IsNullOrEmpty(value)) {
			for (int i = 0; i < param.Length; i += 2)
				value = value.Replace("{" + param[i] + "}", param[i + 1]);
		}

		// An id found in neither dictionary, or mapped to an empty string, is returned as "???".
		return string.IsNullOrEmpty(value) ? "???" : value;
	}
}
