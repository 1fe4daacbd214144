using System;
using UnityEngine;

// One piece of on-screen text in each language that the game ships; ids are referenced from screens and global data.
[Serializable]
public class LocalizedStringEntry : ManagedEntry
{
  public const string defaultLanguage = "en";

  // language code (as in LocaleManager and QUALARAFontStyleGroup) of the text that screens show: unless set, the
  // language of the culture that LocaleManager picks (the device's, else the one of the profile's country)
  private static string language;
  public static string currentLanguage
  {
    get { return language ?? LocaleManager.CurrentCulture.TwoLetterISOLanguageName; }
    set { language = value; }
  }

  [Serializable]
  public class LocalizedText
  {
    public string language;
    public string text;
  }

  public LocalizedText[] strings;

  // The text in the current language, else in the default language, else the entry's name.
  public string GetLocalizedString()
  {
    string fallback = null;
    if (strings != null) {
      for (int i = 0; i < strings.Length; i++) {
        if (strings[i].language == currentLanguage) {
          return strings[i].text;
        }
        if (strings[i].language == defaultLanguage) {
          fallback = strings[i].text;
        }
      }
    }
    return fallback ?? displayName;
  }
}

[Serializable]
[JsonDataWrapper]
public class LocalizedStringData
{
  public LocalizedStringEntry[] entries;
}

[Serializable]
public class LocalizedStringDataWrapper : JsonWrapper
{
  public LocalizedStringData data;
}
