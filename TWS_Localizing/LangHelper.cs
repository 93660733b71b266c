using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace TWS_Localizing
{
    /// <summary>
    /// Gives the texts of the embedded table Languages/Language.txt ("key=value" lines). A table
    /// Languages/Language.&lt;two-letter code&gt;.txt, when one is embedded, takes precedence for
    /// that language; the neutral table is the fallback.
    /// </summary>
    public class LangHelper
    {
        private const string ResourcePrefix = "TWS_Localizing.Languages.Language";

        private static readonly object syncRoot = new object();
        private static readonly Dictionary<string, Dictionary<string, string>> tables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
        private static string currentCulture;
        private static string currentVariant = string.Empty;

        /// <summary>
        /// Two-letter code of the language used when a user has none.
        /// </summary>
        public const string DefaultCulture = "EN";

        /// <summary>
        /// Raised by <see cref="ChangeCulture"/> after the current language has changed.
        /// </summary>
        public static event EventHandler<EventArgs> OnChangedLanguage;

        /// <summary>
        /// Sets the language used by <see cref="GetString(string)"/> and raises
        /// <see cref="OnChangedLanguage"/>. The variant replaces "{0}" in texts that have it.
        /// </summary>
        public static void ChangeCulture(string culture, string variant)
        {
            currentCulture = culture;
            currentVariant = variant ?? string.Empty;
            EventHandler<EventArgs> handler = OnChangedLanguage;
            if (handler != null)
                handler(null, EventArgs.Empty);
        }

        /// <summary>
        /// Text of <paramref name="key"/> in the current language (the one set by
        /// <see cref="ChangeCulture"/>, else the thread's UI culture). An unknown key is returned
        /// as it is.
        /// </summary>
        public static string GetString(string key)
        {
            string culture = currentCulture ?? CultureInfo.CurrentUICulture.Name;
            string text = Lookup(culture, key);
            if (text == null)
                return key;
            return string.IsNullOrEmpty(currentVariant) ? text : text.Replace("{0}", currentVariant);
        }

        /// <summary>
        /// Text of <paramref name="key"/> for <paramref name="culture"/>, or
        /// <paramref name="defaultValue"/> when no table has the key. A non-empty
        /// <paramref name="param"/> replaces "{0}" in the text.
        /// </summary>
        public static string GetString(string culture, string key, string defaultValue, string param)
        {
            string text = Lookup(culture, key) ?? defaultValue ?? string.Empty;
            if (!string.IsNullOrEmpty(param))
                text = text.Replace("{0}", param);
            return text;
        }

        /// <summary>
        /// The date and time as "date time" in the user's culture (for example "12/31/2024 3:04:05
        /// PM" for en-US, "31/12/2024 15:04:05" for fr-FR). The date is formatted as given; the
        /// user's guid is not used to shift it.
        /// </summary>
        public static string GetStringDate(string culture, DateTime date, string userGuid)
        {
            return date.ToString("G", ToCultureInfo(culture));
        }

        private static CultureInfo ToCultureInfo(string culture)
        {
            if (!string.IsNullOrEmpty(culture))
            {
                try
                {
                    return CultureInfo.CreateSpecificCulture(culture);
                }
                catch (ArgumentException)
                {
                }
            }
            return CultureInfo.CreateSpecificCulture(DefaultCulture.ToLowerInvariant());
        }

        private static string Lookup(string culture, string key)
        {
            if (key == null)
                return null;
            string value;
            string language = TwoLetters(culture);
            if (language != null && GetTable(language).TryGetValue(key, out value))
                return value;
            if (GetTable(string.Empty).TryGetValue(key, out value))
                return value;
            return null;
        }

        private static string TwoLetters(string culture)
        {
            if (string.IsNullOrEmpty(culture) || culture.Length < 2)
                return null;
            return culture.Substring(0, 2).ToLowerInvariant();
        }

        /// <summary>
        /// The table of one language ("" for the neutral one), read once from the embedded
        /// resource; a language without a table gets an empty one.
        /// </summary>
        private static Dictionary<string, string> GetTable(string language)
        {
            lock (syncRoot)
            {
                Dictionary<string, string> table;
                if (!tables.TryGetValue(language, out table))
                {
                    string name = language.Length == 0 ? ResourcePrefix + ".txt" : ResourcePrefix + "." + language + ".txt";
                    table = Load(name);
                    tables[language] = table;
                }
                return table;
            }
        }

        private static Dictionary<string, string> Load(string resourceName)
        {
            Dictionary<string, string> table = new Dictionary<string, string>(StringComparer.Ordinal);
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            if (stream == null)
                return table;
            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.TrimStart().StartsWith("#"))
                        continue;
                    int index = line.IndexOf('=');
                    if (index <= 0)
                        continue;
                    table[line.Substring(0, index).Trim()] = line.Substring(index + 1);
                }
            }
            return table;
        }
    }
}
