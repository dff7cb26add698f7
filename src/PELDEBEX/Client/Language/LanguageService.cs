using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PELDEBEX.Client.Language
{
    public delegate void LanguageChangedDlg(object sender, string newLanguage);

    /// <summary>
    /// The texts of the current language, read from the plain key=value file of that language
    /// (Languages/&lt;language&gt;.txt beside the program).
    /// </summary>
    public static class LanguageService
    {
        static Dictionary<string, string> s_strings;

        public static event LanguageChangedDlg OnLanguageChanged;

        /// <summary>Loads the strings of <paramref name="language"/>, such as "en" or "de", and announces the change.</summary>
        public static void SetLanguage(string language)
        {
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages", language + ".txt");
            s_strings = File.ReadAllLines(file).Select(l => l.Split(new[] { '=' }, 2)).Where(p => p.Length == 2)
                .ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            if (OnLanguageChanged != null)
                OnLanguageChanged(null, language);
        }

        /// <summary>The text of <paramref name="key"/>, or an empty string for a key that the language does not hold.</summary>
        public static string GetString(string key)
        {
            if (s_strings == null)
                SetLanguage("en");
            string text;
            return key != null && s_strings.TryGetValue(key, out text) ? text : string.Empty;
        }

        public static string GetString(string key, params object[] args)
        {
            return string.Format(GetString(key), args);
        }
    }
}
