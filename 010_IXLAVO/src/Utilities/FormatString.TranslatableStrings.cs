/*
 * Keeps one text per culture name and converts the set to and from an XML array of
 * TranslatableStrings. LoadSource fills the store from that XML, or stores plain text under the
 * current translation culture. FindBestMatch picks a text for a requested language with fallbacks,
 * and ToXml writes the store in the form LoadSource reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using IXLAVO.Util.FormatString;


namespace Utilities
{
    public class TranslationStore
    {
        public TranslationStore()
        {
            // Culture names are compared ignoring case, so "en-gb" and "en-GB" share one entry.
            var cas = StringComparer.OrdinalIgnoreCase;
            m_fsObjects = new Dictionary<string, string>(cas);
        }

        private Dictionary<string, string> m_fsObjects;

        /// <summary>
        /// Built once and shared; arrays are written under a root element named
        /// TranslatableStrings, matching what LoadSource deserializes.
        /// </summary>
        private static readonly XmlSerializer fso_Serializer = new XmlSerializer(typeof(IXLAVO.Util.FormatString.TranslatableStrings[]), new XmlRootAttribute() { ElementName = "TranslatableStrings" });

        public string GetText(string language)
        {
            // A missing language yields an empty string rather than null.
            m_fsObjects.TryGetValue(language, out var lang);
            return lang ?? string.Empty;
        }

        public void SetText(string language, string currentString)
        {
            m_fsObjects[language] = currentString;
        }



        public string ToXml()
        {
            
            using (var sw = new StringWriter())
            {
                fso_Serializer.Serialize(sw, m_fsObjects.Select(k => new TranslatableStrings() { Language = k.Key, Text = k.Value}).ToArray());
                return sw.ToString();
            }

            
        }

        public string FindBestMatch(string language)
        {
            string res = string.Empty;
            if (m_fsObjects.Any())
            {
                // Fallback order: the exact language if its text is not blank, then the first key
                // containing "en-GB" as a case-sensitive substring, then the first entry. Example:
                // with de-DE mapped to " " and en-GB to "Hi", asking for de-DE returns "Hi".
                if (m_fsObjects.TryGetValue(language, out var cLan) && !string.IsNullOrWhiteSpace(cLan))
                    res = cLan;
                else if (m_fsObjects.Any(k => k.Key.Contains("en-GB")))
                    res = m_fsObjects.First(k => k.Key.Contains("en-GB")).Value;
                else
                    res = m_fsObjects.FirstOrDefault().Value;
            }

            return res;
        }


        /// <summary>
        /// Interpretiert den eingehenen string und wenn es sich um einen in xml serialisierten generischen string handelt wird er deserialisiert, wenn es sich um einen schlichten
        /// saz handelt den ersten Sprachstring auf die aktuelle landingsprache über
        /// </summary>
        /// <param name="nText"></param>
        public void LoadSource(string nText)
        {
            if (nText == null) return;
            // Text that does not start with the marker from ErrorMessages.Resolve(17732), after
            // leading whitespace, is kept as plain text for the current translation culture.
            if (!nText.TrimStart().StartsWith(ErrorMessages.Resolve(17732)))
            {
                this.m_fsObjects[Translator.ResolveTranslationCulture().Name] = nText;
                return;
            }

            try
            {
                using (var cText = new StringReader(nText))
                {
                    // Replaces the whole store, dropping earlier entries, with a new
                    // case-insensitive dictionary.
                    this.m_fsObjects = ((TranslatableStrings[])fso_Serializer.Deserialize(cText))
                        .ToDictionary(c => c.Language, c => c.Text, StringComparer.OrdinalIgnoreCase);
                }
            }
            catch (Exception)
            {
                // If deserializing fails, or ToDictionary throws on duplicate or null languages,
                // the raw input is stored as plain text.
                this.m_fsObjects[Translator.ResolveTranslationCulture().Name] = nText;
            }


        }

        public List<CultureInfo> GetSupportedCultures()
        {
            List<CultureInfo> Languages = new List<CultureInfo>();
            CultureInfo temp = Translator.ResolveTranslationCulture();
            CultureInfo tempEN = new CultureInfo("en-GB", false);
       
            // Result order: stored languages, then en-GB, the current culture and
            // Translator.SupportedTranslations, each added only if not already in the list.
            foreach (var sLanguage in this.m_fsObjects)
            {
                Languages.Add(new CultureInfo(sLanguage.Key));
            }
            if (temp != tempEN)
            {
                if (!Languages.Contains(tempEN))
                {
                    Languages.Add(tempEN);
                }
            }
            if (!Languages.Contains(temp))
            {
                Languages.Add(temp);
            }

            foreach (var sLanguage in Translator.SupportedTranslations)
            {
                if (!Languages.Contains(sLanguage))
                {
                    Languages.Add(sLanguage);
                }
            }

            return Languages;
        }
        
    }
}
