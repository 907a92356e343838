/*
 * Loads one language at a time from a Resources text asset of key,value lines into a dictionary
 * and answers lookups from it. The language is the code saved in PlayerPrefs when that code is
 * supported, otherwise the device language. Instance creates the manager lazily and loads that
 * language on first access. ChangeLanguage saves the code it loads back to PlayerPrefs, so the
 * choice persists across sessions.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public string nativeName;
        public string languageCode;

        public SmartCultureInfo(string languageCode, string nativeName)
        {
            this.languageCode = languageCode;
            this.nativeName = nativeName;
        }
    }

    public class LanguageManager
    {
        private static LanguageManager _instance;
        private Dictionary<string, string> data;
        private List<SmartCultureInfo> supportedLanguages;
        private string loadedLang = string.Empty;

        public string GetLanguageCode()
        {
            // A saved code missing from GetSupportedLanguages falls back to the device language.
            if (PlayerPrefs.HasKey("LanguageCode"))
            {
                var saved = PlayerPrefs.GetString("LanguageCode");
                if (IsValidCode(saved) == true)
                    return saved;
                return this.GetDeviceLanguage();
            }
            else
            {
                return GetDeviceLanguage();
            }
        }

        public static LanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LanguageManager();
                    _instance.ChangeLanguage(_instance.GetLanguageCode());
                }

                return _instance;
            }
        }

        private bool IsValidCode(string code)
        {
            foreach(var item in this.GetSupportedLanguages())
            {
                if (item.languageCode == code)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Built once and cached; later calls return the same list instance, so a caller's changes
        /// to it persist.
        /// </summary>
        public List<SmartCultureInfo> GetSupportedLanguages()
        {
            if (this.supportedLanguages != null)
                return this.supportedLanguages;

            this.supportedLanguages = new List<SmartCultureInfo>();
            supportedLanguages.Add(new SmartCultureInfo("de", "Deutsch"));
            supportedLanguages.Add(new SmartCultureInfo("en", "English"));
            supportedLanguages.Add(new SmartCultureInfo("es", "español"));
            supportedLanguages.Add(new SmartCultureInfo("fr", "français"));
            supportedLanguages.Add(new SmartCultureInfo("id", "Bahasa Indonesia"));
            supportedLanguages.Add(new SmartCultureInfo("it", "italiano"));
            supportedLanguages.Add(new SmartCultureInfo("pt-BR", "português (Brasil)"));
            supportedLanguages.Add(new SmartCultureInfo("tr", "Türkçe"));

            return this.supportedLanguages;
        }

        public string GetDeviceLanguage()
        {
            // Any Portuguese variant maps to pt-BR, and every language without a case, English
            // included, maps to en.
            switch(Application.systemLanguage)
            {
                case SystemLanguage.German: return "de";
                case SystemLanguage.Spanish: return "es";
                case SystemLanguage.French: return "fr";
                case SystemLanguage.Indonesian: return "id";
                case SystemLanguage.Italian: return "it";
                case SystemLanguage.Portuguese: return "pt-BR";
                case SystemLanguage.Turkish: return "tr";
                default: return "en";
            }
        }

        public void ChangeLanguage(string lang)
        {
            if (this.loadedLang == lang)
                return;

            this.loadedLang = lang;
            // A fresh dictionary means keys from the previous language never linger.
            this.data = new Dictionary<string, string>();
            var prefTimestamp = PlayerPrefs.GetString(lang);
            var resource = "Localization/" + lang;
            TextAsset tex = Resources.Load(resource) as TextAsset;

            // Splits on LF or CRLF: at a \r the \n alternative fails and \r\n matches whole.
            string[] lines = Regex.Split(tex.text, "\n|\r\n");
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(string.Empty);
            for (int i = 0; i < lines.Length; i++)
            {
                // Strips byte-order marks and zero-width spaces from line ends, so they never
                // become part of a key.
                var line = lines[i].Trim(new char[] { '\uFEFF', '\u200B' });
                int n = line.IndexOf(",");
                if (n < 0)
                    continue;

                // Splits at the first comma only: "Title, Hello, world" gives key "Title" and
                // value " Hello, world" with its leading space. Lines with no comma are skipped,
                // and a repeated key keeps its last value.
                var key = line.Substring(0, n).Trim();
                var value = line.Substring(n + 1); //don't trim this
                // Turns the two-character escape backslash-n into a real newline.
                value = value.Replace("\\n", "\n");

                this.data[key] = value;
            }

            PlayerPrefs.SetString("LanguageCode", lang);
        }

        public void ChangeLanguage(SmartCultureInfo lang)
        {
            this.ChangeLanguage(lang.languageCode);
        }

        public string GetTextValue(string key)
        {
            // Keys get the same BOM and zero-width trimming as at load time. A missing key returns
            // null, which Localization treats as having no text.
            key = key.Trim(new char[] { '\uFEFF', '\u200B' });
            string result;
            if (this.data.TryGetValue(key, out result))
                return result;
            return null;
        }
    }
}//end of namespace
