/*
 * Works out which CultureInfo the game formats with and which Country the player is most likely
 * in. On first need, the culture is taken in turn from the Android device locale, then from
 * Unity's system language through languageCodes, then from the runtime's current culture, and a
 * neutral result is widened to a specific one. Two static fields record how this went:
 * hasGoodNativeCulture is set true when a device lookup found a specific culture, and
 * originalCulture keeps the device code even when nothing matched. AssignCountryCulture and
 * GuessCurrentCountry read these fields to decide whether to trust the device or fall back to the
 * CountryEntry data from JsonManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using SharedGameData;

public static class LocaleManager {
  #region Constants
  #endregion
  
  #region Member Data
  /// <summary>
  /// Maps Unity SystemLanguage values to two-letter ISO 639 codes. Languages missing from this
  /// table, and SystemLanguage.Unknown, get no language-based culture. ChineseSimplified maps to
  /// the bare "zh".
  /// </summary>
  private static Dictionary<SystemLanguage, string> languageCodes = new Dictionary<SystemLanguage, string>(){
    { SystemLanguage.Afrikaans, "af" },
    { SystemLanguage.Arabic, "ar" },
    { SystemLanguage.Basque, "eu" },
    { SystemLanguage.Belarusian, "be" },
    { SystemLanguage.Bulgarian, "bg" },
    { SystemLanguage.Catalan, "ca" },
    { SystemLanguage.ChineseSimplified, "zh" },
    { SystemLanguage.Czech, "cs" },
    { SystemLanguage.Danish, "da" },
    { SystemLanguage.Dutch, "nl" },
    { SystemLanguage.English, "en" },
    { SystemLanguage.Estonian, "et" },
    { SystemLanguage.Faroese, "fo" },
    { SystemLanguage.Finnish, "fi" },
    { SystemLanguage.French, "fr" },
    { SystemLanguage.German, "de" },
    { SystemLanguage.Greek, "el" },
    { SystemLanguage.Hebrew, "he" },
    { SystemLanguage.Hungarian, "hu" },
    { SystemLanguage.Icelandic, "is" },
    { SystemLanguage.Indonesian, "id" },
    { SystemLanguage.Italian, "it" },
    { SystemLanguage.Japanese, "ja" },
    { SystemLanguage.Korean, "ko" },
    { SystemLanguage.Latvian, "lv" },
    { SystemLanguage.Lithuanian, "lt" },
    { SystemLanguage.Norwegian, "no" },
    { SystemLanguage.Polish, "pl" },
    { SystemLanguage.Portuguese, "pt" },
    { SystemLanguage.Romanian, "ro" },
    { SystemLanguage.Russian, "ru" },
    { SystemLanguage.SerboCroatian, "sh" },
    { SystemLanguage.Slovak, "sk" },
    { SystemLanguage.Slovenian, "sl" },
    { SystemLanguage.Spanish, "es" },
    { SystemLanguage.Swedish, "sv" },
    { SystemLanguage.Thai, "th" },
    { SystemLanguage.Turkish, "tr" },
    { SystemLanguage.Ukrainian, "uk" },
    { SystemLanguage.Vietnamese, "vi" },
  };
  /// <summary>
  /// Raw device code such as "en-US". It is stored before the culture search, so it stays set even
  /// when no culture of that name exists.
  /// </summary>
  private static string originalCulture = null;
  /// <summary>
  /// True only when a device lookup matched a culture that is not neutral; while it is true,
  /// AssignCountryCulture does nothing.
  /// </summary>
  private static bool hasGoodNativeCulture = false;
  private static CultureInfo _currentCulture = null;
  #endregion
  
  #region Properties  
  /// <summary>
  /// The first read runs InitializeCulture; after that the cached culture is returned, and only
  /// AssignCountryCulture replaces it.
  /// </summary>
  public static CultureInfo CurrentCulture {
    get {
      if (_currentCulture == null) {
        InitializeCulture();
      }
      return _currentCulture;
    }
  }
  #endregion
  
  #region Public Methods
  
  private static void InitializeCulture() {    
    //first, check if we have a good device culture
    var deviceCulture = GetDeviceCulture();
    if (deviceCulture != null) {
      // The device culture wins even when it is neutral; GetNonNeturalCulture then swaps in a
      // specific culture of the same language.
      _currentCulture = GetNonNeturalCulture(deviceCulture);      
      return;
    }
    
    // then we try to locate a good culture related to the current language
    var languageCulture = GetLanguageCulture(Application.systemLanguage);
    if (languageCulture != null) {
      _currentCulture = GetNonNeturalCulture(languageCulture);      
      return;
    }
    
    //as a last resort, we guess        
    _currentCulture = GetNonNeturalCulture(CultureInfo.CurrentCulture);
  }
  
  public static CultureInfo GetDeviceCulture() {
    // Reads java.util.Locale.getDefault through Unity's Android bridge to get the device's
    // language and country codes.
    var locale = new AndroidJavaClass("java/util/Locale");
    var current = locale.CallStatic<AndroidJavaObject>("getDefault");
    var language = current.Call<string>("getLanguage");    
    var country = current.Call<string>("getCountry");
    var cultureCode = language;
    // Joins the two with a dash only when a country is present: "en" and "US" give "en-US", while
    // "en" with no country gives "en".
    if (!string.IsNullOrEmpty(country)) {
      cultureCode = language + "-" + country;      
    }
    
    // Goes through the string overload, which also records originalCulture and
    // hasGoodNativeCulture.
    return(FindInitialCulture(cultureCode));
  }
  
  /// <summary>
  /// Looks for a specific culture whose LCID equals the given number; 0 is treated as no value and
  /// gives null.
  /// </summary>
  private static CultureInfo FindInitialCulture(int lcid) {
    if (lcid == 0) {
      return null;
    }
    
    var realCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
    for  (int i = 0; i < realCultures.Length; i++) {
      if (realCultures[i].LCID == lcid) {
        hasGoodNativeCulture = !realCultures[i].IsNeutralCulture;
        return realCultures[i];
      }
    }
    return null;
  }
  
  private static CultureInfo FindInitialCulture(string cultureCode) {
    if (string.IsNullOrEmpty(cultureCode)) {
      return null;
    }
    
    // Set before searching, so GuessCurrentCountry can still read a country code from it when no
    // culture matches.
    originalCulture = cultureCode;
    
    var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
    for (int i = 0; i < cultures.Length; i++) {
      // Exact, case-sensitive name match, where the first match in GetCultures order wins. A
      // neutral match is still returned but leaves hasGoodNativeCulture false.
      if (cultures[i].Name == cultureCode) {
        hasGoodNativeCulture = !cultures[i].IsNeutralCulture;
        return cultures[i];
      }
    }
    return null;                        
  }

  /// <summary>
  /// Same exact-name search as FindInitialCulture, but it leaves the static state alone; it returns
  /// null when no culture has that name.
  /// </summary>
  public static CultureInfo GetSpecificCulture(string cultureCode) {
    var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
    for (int i = 0; i < cultures.Length; i++) {
      if (cultures[i].Name == cultureCode) {        
        return cultures[i];
      }
    }
    return null;
  }
  
  public static CultureInfo GetLanguageCulture(SystemLanguage language) {
    // Unknown and unmapped languages give null, so InitializeCulture moves on to its last
    // fallback.
    if (language == SystemLanguage.Unknown) {
      return null;
    }
    if (languageCodes.ContainsKey(language)) {
      return GetLanguageCulture(languageCodes[language]);  
    }
    return null;
  }
  
  
  // Returns the first culture that has the language of 'languageCode'
  // if there are more than 1 culture, "en" with more than 1 cultures (english neutral culture has 30 sub cultures),
  // but we need consensus
  public static CultureInfo GetLanguageCulture(string languageCode) {
    
    // if the current language is the same as the giving language code, we just use the current language
    if (CultureInfo.CurrentCulture != null) {
      // Prefers the runtime culture when its language matches: with a current culture of "fr-CA",
      // the code "fr" returns fr-CA rather than the neutral "fr".
      if (CultureInfo.CurrentCulture.Name == languageCode
       || CultureInfo.CurrentCulture.Name.StartsWith(languageCode + "-")) {
         return CultureInfo.CurrentCulture;
      }
    }
    
    // Next tries an exact name, so "en" yields the neutral English culture here, and callers widen
    // it through GetNonNeturalCulture.
    var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);    
    for (int i = 0; i < cultures.Length; i++) {
      if (cultures[i].Name == languageCode) {
        return cultures[i];
      }
    }
    
    // try to find the first culture with the language that we match this culturee
    for (int i = 0; i < cultures.Length; i++) {
      // Last resort: the first culture in GetCultures order whose name starts with the code and a
      // dash, so "pt-" matches whichever Portuguese culture is listed first.
      if (cultures[i].Name.StartsWith(languageCode + "-")) {
        return cultures[i];
      }
    }
    
    return null;
  }
  
  /// <summary>
  /// Never returns null: both a null input and a language with no specific culture give
  /// InvariantCulture.
  /// </summary>
  public static CultureInfo GetNonNeturalCulture(CultureInfo originalCulture) {
    if (originalCulture == null) {
      return CultureInfo.InvariantCulture;
    }
    
    if (!originalCulture.IsNeutralCulture) {
      return originalCulture;
    }
    
    var realCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
    // The prefix is built from the two-letter language, so a neutral "de" gives "de-", and the
    // first specific culture in GetCultures order with that prefix is used.
    string cultureStart = originalCulture.TwoLetterISOLanguageName + "-";
    for (int i = 0; i < realCultures.Length; i++) {
      if (realCultures[i].IsNeutralCulture) {
        continue;
      }
      if (realCultures[i].Name.StartsWith(cultureStart)) {
        return realCultures[i];
      }
    }
    return CultureInfo.InvariantCulture;
  }
  
  /// <summary>
  /// Refines the culture from a Country when the device locale was not trusted; it changes
  /// _currentCulture only when it finds a specific culture.
  /// </summary>
  public static void AssignCountryCulture(Country country) {
    if (_currentCulture == null) {
      InitializeCulture();
    }
    
    if (hasGoodNativeCulture) {
      // we already have a good culture, there is no need to infer a culture from the country
      return;
    }
    
    var countryEntry = GetCountryEntry(country);
    // localeCode is a comma-separated list; an empty list leaves the culture as it is.
    var locales = ParseLocales(countryEntry.localeCode);
    if (locales.Count == 0) {
      return;
    }
    
    // check if the language and country code are consistent
    var countryCode = GetCountryCode(locales[0]);
    if (!string.IsNullOrEmpty(countryCode) && languageCodes.ContainsKey(Application.systemLanguage)) {
      var culture = GetSpecificCulture(languageCodes[Application.systemLanguage] + "-" + countryCode);
      if (culture != null && !culture.IsNeutralCulture) {
        _currentCulture = culture;
        return;
      }
    }
    
    // otherwise, use the first valid entry of the localeCode (priority of locales based on order)
    for (int i=0; i<locales.Count; ++i) {
      var culture = GetSpecificCulture(locales[i]);
      if (culture != null && !culture.IsNeutralCulture) {
        _currentCulture = culture;        
        return;
      }
    }
  }
  
  
  // parse "en-US, en-UK, en-AU"
  private static List<string> ParseLocales(string localeCodes) {
    // Splits on commas and trims spaces, so "en-US, en-UK" gives "en-US" and "en-UK"; null or
    // empty input gives an empty list.
    var ret = new List<string>();
    if (string.IsNullOrEmpty(localeCodes)) {
      return ret;
    }
    
    var codeList = localeCodes.Split(',');
    for (int i=0; i<codeList.Length; ++i) {
      ret.Add(codeList[i].Trim());
    }
    
    return ret;
  }
  
  private static string GetCountryCode(string locale) {
    // Takes the text after the last dash: "en-US" gives "US", "zh-Hant-TW" gives "TW", and "en"
    // gives an empty string.
    var dashPos = locale.LastIndexOf('-');
    if (dashPos < 0) {
      return string.Empty;
    }
    return locale.Substring(dashPos+1);
  }
  
  public static Country GuessCurrentCountry() {
    if (_currentCulture == null) {
      InitializeCulture();
    }
    
    // The country code is trusted only when the device culture was good, or at least when a raw
    // device code was recorded.
    if (hasGoodNativeCulture || !string.IsNullOrEmpty(originalCulture)) {

      // use device locale first, if it's not available, go with original culture.
      string countryCode = string.Empty;
      if (hasGoodNativeCulture) {
        countryCode = GetCountryCode(CurrentCulture.Name);
      }
      if (string.IsNullOrEmpty(countryCode) && !string.IsNullOrEmpty(originalCulture)) {
        countryCode = GetCountryCode(originalCulture);
      }

      if (!string.IsNullOrEmpty(countryCode)) {
        // look up for a country that shares the same country code.
        string countryTag = "-" + countryCode;
        if (countryTag.Length > 1) {
          var countryEntries = JsonManager.GetManagedEntries<CountryEntry>();
          foreach (var entry in countryEntries) {
            // A substring test on the whole localeCode list: the first entry containing a dash
            // plus the code is returned, in the order GetManagedEntries enumerates the entries.
            if (entry.Value.localeCode.Contains(countryTag)) {
              return entry.Value.CountryId;
            }
          }
        }
      }      
    }
    
    // if we failed at identifying a country, we try to infer it from the language
    var countries = new List<Country>();
    // Language fallback: for a culture "es-MX" the tag is "es-", and every country whose locales
    // contain that tag becomes a candidate.
    string cultureTag = CurrentCulture.TwoLetterISOLanguageName + "-";
    if (cultureTag.Length > 1) {
      var countryList = JsonManager.GetManagedEntries<CountryEntry>();
      foreach (var entry in countryList) {
        if (entry.Value.localeCode.Contains(cultureTag)) {
          countries.Add(entry.Value.CountryId);
        }
      }
    }
    
    if (countries.Count > 0) {
      // Unity's Random.Range with int arguments excludes the upper bound, so any index from 0 to
      // Count-1 can be chosen, and repeated calls can return different countries.
      return countries[Random.Range(0, countries.Count)];
    }
    
    // Global is returned when no entry matched either the country code or the language.
    return Country.Global;
  }
  
  /// <summary>
  /// Returns the entry whose CountryId matches; failing that, the Global entry seen during the
  /// scan, or null if there is none.
  /// </summary>
  public static CountryEntry GetCountryEntry(Country country) {
    var countries = JsonManager.GetManagedEntries<CountryEntry>();
    CountryEntry defaultCountry = null;
    foreach (var pair in countries) {
      if (pair.Value.CountryId == country) {
        return pair.Value;        
      }
      if (pair.Value.CountryId == Country.Global) {
        defaultCountry = pair.Value;
      }
    }
    return defaultCountry;
  }
  
  public static void PrintCulturesShort() {
    StringBuilder builder = new StringBuilder();
    
    string currentLocale = CurrentCulture.Name;

    builder.Append("Current locale: " + currentLocale + " (" + (hasGoodNativeCulture ? "good" : "guess") + "); all locales: ");
    
    // needComma starts true but really means the first name is still to come: it suppresses the
    // separator once, so names join as "a, b, c" with no leading comma.
    bool needComma = true;
    var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
    for (int i=0; i<cultures.Length; ++i) {
      if (needComma) {
        needComma = false;
      }
      else {
        builder.Append(", ");
      }
      builder.Append(cultures[i].Name);
    }
    
    GeneratedPlugin.DebugLog(builder.ToString());
  }
  #endregion // *** Public Methods ***
    
  #region Internal Methods                
  #endregion
  
}
