/*
 * Stores a format string's text for each language code and converts the set to and from an XML
 * array of TranslatableStrings elements. Deserialise fills the map from that XML, or stores any
 * other non-null text as a single entry for the current translation language. GetLanguageString
 * then picks one text, falling back when the requested language is absent or blank. GetLanguages
 * builds a list of cultures from the stored keys, then adds the invariant, current and supported
 * translation languages, each only if not already listed.
 */
using System.Xml.Serialization;
using System;
using IXLAVO.Logging;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Util.FormatString
{
    /// <summary>
    /// One language-to-text pair; both values are written as XML attributes of each array element.
    /// </summary>
    [Serializable]
    public class TranslatableStrings
    {
        public TranslatableStrings()
        {
        }

        [XmlAttribute]
        public string Language { get; set; }

        [XmlAttribute]
        public string Text { get; set; }
    }

    public class TranslatableFormatStrings
    {
        /// <summary>
        /// The root element name must match the "&lt;TranslatableStrings" prefix that Deserialise
        /// checks before trying to read XML.
        /// </summary>
        private static readonly XmlSerializer m_serializer = new XmlSerializer(typeof(TranslatableStrings[]), new XmlRootAttribute() { ElementName = "TranslatableStrings" });
        private Dictionary<string, string> m_fsObjects = null;

        public TranslatableFormatStrings()
        {
            // Lookups ignore case here, so "en-GB" and "en-gb" share one entry; Deserialise
            // replaces this map when it reads XML.
            m_fsObjects = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        public string GetValue(string key)
        {
            // A missing key leaves value null, so the caller gets an empty string rather than
            // null.
            m_fsObjects.TryGetValue(key, out var value);
            return value ?? string.Empty;
        }

        public void SetValue(string langCode, string value)
        {
            m_fsObjects[langCode] = value;
        }

        public string Serialise()
        {
            using (var writer = new StringWriter())
            {
                m_serializer.Serialize(writer, m_fsObjects.Select(fso => new TranslatableStrings()
                {
                    Language = fso.Key,
                    Text = fso.Value
                }).ToArray());

                return writer.ToString();
            }
        }

        public string GetLanguageString(string langCode)
        {
            var value = string.Empty;

            // An empty map returns an empty string without trying any fallback.
            if (m_fsObjects.Any())
            {
                // Text that is only whitespace counts as missing and falls through to the
                // fallbacks.
                if (m_fsObjects.TryGetValue(langCode, out string str) && !string.IsNullOrWhiteSpace(str))
                {
                    value = str;
                }
                else if (m_fsObjects.Any(a => a.Key.Contains(@"\")))
                {
                    // An obsolete format for backwards compatibility. Look for the language in
                    // the key
                    value = m_fsObjects.First(a => a.Key.Contains(@"\")).Value;
                }
                else
                {
                    // Takes whichever entry the dictionary enumerates first.
                    value = m_fsObjects.FirstOrDefault().Value;
                }
            }

            return value;
        }

        public void Deserialise(string str)
        {
            if (str is null)
            {
                return;
            }

            // Leading whitespace is ignored; any text not starting with the root element is kept
            // verbatim as the only entry.
            if (!str.TrimStart().StartsWith(@"<TranslatableStrings"))
            {
                // This is an old format where you only entered a string.
                m_fsObjects.Add(TS.GetCurrentTranslationLanguage().Name, str);
                return;
            }

            try
            {
                using (var reader = new StringReader(str))
                {
                    // ToDictionary throws on a repeated or null Language, and the catch below then
                    // stores the raw XML text as a single entry.
                    m_fsObjects = ((TranslatableStrings[])m_serializer.Deserialize(reader))
                        .ToDictionary(ts => ts.Language, ts => ts.Text);
                }
            }
            catch (Exception)
            {
                // We should not reach here. A previous check should take care of checking if the
                // supplied string is serialised or not, but if we reach here treat it as an old
                // format string.
                m_fsObjects.Add(TS.GetCurrentTranslationLanguage().Name, str);
            }
        }

        public List<CultureInfo> GetLanguages()
        {
            var languages = new List<CultureInfo>();
            var currentTranslationCulture = TS.GetCurrentTranslationLanguage();
            var invariantCulture = new CultureInfo(IRCultureInfo.InvariantLanguageTwoLetterCode, false);

            // Add the string languages
            foreach (var kvp in m_fsObjects)
            {
                // A key that is not a valid culture name makes the CultureInfo constructor throw.
                languages.Add(new CultureInfo(kvp.Key));
            }

            if (currentTranslationCulture != invariantCulture)
            {
                // Contains relies on CultureInfo.Equals, so a separately created culture with the
                // same name counts as already present.
                if (!languages.Contains(invariantCulture))
                {
                    // Ensure the wildcard invariant language is included
                    languages.Add(invariantCulture);
                }
            }

            // ALWAYS include the current translation language as an option
            if (!languages.Contains(currentTranslationCulture))
            {
                languages.Add(currentTranslationCulture);
            }

            // Add the languages supported by the translator
            foreach (var cityLanguage in TS.SupportedTranslations)
            {
                if (!languages.Contains(cityLanguage))
                {
                    languages.Add(cityLanguage);
                }
            }

            return languages;
        }
    }
}
