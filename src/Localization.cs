/*
 * Wraps SmartLocalization's LanguageManager with key lookup, fallbacks and "[name]" placeholder
 * substitution. GetText is the single lookup path: it trims the key, decodes two XML entities and
 * returns "ERR:" plus the key when nothing is found. The GetFormatedText overloads build on it,
 * and HasKey decides when a default template is used instead.
 */
using System;
using SmartLocalization;
using UnityEngine;

public class Localization
{
    private static Localization _instance;
    private LanguageManagerUtil lang;

    public static Localization Instance
    {
        get
        {
            // LanguageManager.Instance already loads a language when it is first created, and
            // ChangeLanguage returns early when given the code already loaded.
            if (_instance == null)
            {
                _instance = new Localization();
                string lang = LanguageManager.Instance.GetLanguageCode();
                LanguageManager.Instance.ChangeLanguage(lang);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Replaces each "[name]" with the matching entry: "Hi [name]" with {"name"} and {"Bo"} gives
    /// "Hi Bo". The arrays must match in length; a mismatch is logged and only the pairs that both
    /// hold are replaced.
    /// </summary>
    public string GetFormatedText(string key, string[] replace, string[] with)
    {
        if (replace.Length != with.Length)
        {
            Debug.LogError("Invalid replace with " + key);
        }

        var template = this.GetText(key);
        // Replacements run in order on the changing result, so a later pair can rewrite an earlier
        // value: names {"a","b"} with {"[b]","2"} turn "[a]" into "2".
        for (int i = 0; i < Mathf.Min(replace.Length, with.Length); i++)
        {
            template = template.Replace("[" + replace[i] + "]", with[i]);
        }
        return template;
    }
    /// <summary>
    /// Same substitution, but a key with no text uses defaultTemplate instead of GetText's "ERR:"
    /// result.
    /// </summary>
    public string GetFormatedText(string key, string defaultTemplate, string[] replace, string[] with)
    {
        if (replace.Length != with.Length)
        {
            Debug.LogError("Invalid replace with " + key);
        }

        var template = (this.HasKey(key) == true) ? this.GetText(key) : defaultTemplate;
        for (int i = 0; i < Mathf.Min(replace.Length, with.Length); i++)
        {
            template = template.Replace("[" + replace[i] + "]", with[i]);
        }
        return template;
    }
    public string TestFormatedText(string template, string[] replace, string[] with)
    {
        if (replace.Length != with.Length)
        {
            Debug.LogError("Invalid replace with " + template);
        }

        for (int i = 0; i < Mathf.Min(replace.Length, with.Length); i++)
        {
            template = template.Replace("[" + replace[i] + "]", with[i]);
        }
        return template;
    }

    /// <summary>
    /// Single-pair form with no length check; every "[replace]" token is substituted.
    /// </summary>
    public string GetFormatedText(string key, string replace, string with)
    {
        var template = this.GetText(key);
        template = template.Replace("[" + replace + "]", with);
        return template;
    }
    public string GetFormatedText(string key, string defaultTemplate, string replace, string with)
    {
        var template = (this.HasKey(key) == true) ? this.GetText(key) : defaultTemplate;
        template = template.Replace("[" + replace + "]", with);
        return template;
    }

    public bool HasKey(string key)
    {
        return LanguageManager.Instance.GetTextValue(key) != null;
    }

    /// <summary>
    /// defaultValue is returned only when the key has no text. A null key makes Trim throw, and the
    /// catch then returns just "ERR:".
    /// </summary>
    public string GetText(string key, string defaultValue = null)
    {
        try
        {
            key = key.Trim();

            string s = null;
            if (key == "CraftedItemDlg.EquipChooseHero")
                key = key;

            s = LanguageManager.Instance.GetTextValue(key);
            if (s != null)
            {
                // &amp; is decoded first, so "&amp;apos;" also ends up as "'".
                s = s.Replace("&amp;", "&");
                s = s.Replace("&apos;", "'");
                return s;
            }

            if (defaultValue != null)
            {
                return defaultValue;
            }
            return "ERR:" + key;
        }
        catch (Exception)
        {
            return "ERR:" + key;
        }
    }
}
