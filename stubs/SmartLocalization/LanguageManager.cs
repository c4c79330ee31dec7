// Replacement for the SmartLocalization library's LanguageManager: reads the `key=value` language files
// shipped in the output's Resources/Languages folder (languages.txt lists `code=English name`, the first is the default).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    /// <summary>
    /// A plain object here, unlike SmartLocalization, whose LanguageManager is a MonoBehaviour
    /// singleton on its own GameObject; so HasInstance only tells whether Instance has been read
    /// yet.
    /// </summary>
    public class LanguageManager
    {
        static LanguageManager instance;

        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public event ChangeLanguageEventHandler OnChangeLanguage;

        public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

        public static LanguageManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LanguageManager();
                    instance.ChangeLanguage(instance.GetSupportedLanguages()[0]);
                }
                return instance;
            }
        }

        public static bool HasInstance
        {
            get { return instance != null; }
        }

        public List<SmartCultureInfo> GetSupportedLanguages()
        {
            List<SmartCultureInfo> languages = new List<SmartCultureInfo>();
            foreach (KeyValuePair<string, string> pair in ReadFile("languages"))
            {
                languages.Add(new SmartCultureInfo(pair.Key, pair.Value));
            }
            return languages;
        }

        /// <summary>
        /// Taken from .NET's current UI culture, stepped up to its neutral parent, so en-US gives
        /// "English", whereas SmartLocalization derives the name from Unity's
        /// Application.systemLanguage; the invariant culture is its own parent and gives "Invariant
        /// Language (Invariant Country)".
        /// </summary>
        public string GetSystemLanguageEnglishName()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            if (!culture.IsNeutralCulture)
            {
                culture = culture.Parent;
            }
            return culture.EnglishName;
        }

        public void ChangeLanguage(SmartCultureInfo cultureInfo)
        {
            texts.Clear();
            foreach (KeyValuePair<string, string> pair in ReadFile(cultureInfo.languageCode))
            {
                texts[pair.Key] = pair.Value;
            }
            CurrentlyLoadedCulture = cultureInfo;
            if (OnChangeLanguage != null)
            {
                OnChangeLanguage(this);
            }
        }

        public string GetTextValue(string key)
        {
            string value;
            if (texts.TryGetValue(key, out value))
            {
                return value;
            }
            Debug.LogError("LanguageManager: no text for key " + key + " in " + CurrentlyLoadedCulture.languageCode);
            return null;
        }

        static List<KeyValuePair<string, string>> ReadFile(string name)
        {
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            string path = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Languages", name + ".txt");
            foreach (string line in File.ReadAllLines(path))
            {
                int separator = line.IndexOf('=');
                if (separator > 0)
                {
                    pairs.Add(new KeyValuePair<string, string>(line.Substring(0, separator), line.Substring(separator + 1)));
                }
            }
            return pairs;
        }
    }
}
