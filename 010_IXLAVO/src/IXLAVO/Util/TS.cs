using Annotations;
using IXLAVO.Logging;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using System.Xml.XPath;

namespace IXLAVO.Util
{
    /// <summary>
    /// Translated Strings - static class to hold methods and
    /// a dictionary of string to string that allows fast
    /// cache of key value pairs, and it will be used to translate
    /// popular strings used around the application.
    /// </summary>
    public static class TS
    {
        #region [ Constants & Leafs ]

        private const string SEARCH_PATTERN_TRANSLATIONS_FILES = "IntegritiTranslations_*.xml";

        #endregion [ Constants & Leafs ]

        #region [ Private Fields ]

        /// <summary>
        /// Cache of strings and their translations. Translations are done around memory lookups
        /// with this dictionary.
        /// </summary>
        static readonly Dictionary<String, Dictionary<String, String>> m_Dictionary = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Cache of javascript hex strings
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<String, String>, String> m_JsDictionary = new ConcurrentDictionary<Tuple<String, String>, String>();

        /// <summary>
        /// Cache of javascript hex strings
        /// </summary>
        private static readonly ConcurrentDictionary<Tuple<String, String>, String> m_JsDictionaryForHtml = new ConcurrentDictionary<Tuple<String, String>, String>();

        /// <summary>
        /// Keys marked as translated, per culture
        /// </summary>
        static readonly IDictionary<String, HashSet<String>> m_DictionariesLoaded = new Dictionary<string, HashSet<string>>();

        /// <summary>
        /// Manages reading and writing of translations language
        /// </summary>
        static readonly ITextChannel m_Registry = PlatformFactory.Create();

        /// <summary>
        /// if we change this globally, change only here
        /// </summary>
        public static string SpecifiedTranslationDirectory = null;

        /// <summary>
        /// Translation languages found
        /// </summary>
        private static readonly HashSet<CultureInfo> m_SupportedTranslations = new HashSet<CultureInfo>();

        /// <summary>
        /// Product name inserted into translations
        /// </summary>
        private static readonly string m_ProductName = IRDefaults.PRODUCT_NAME;

        #endregion [ Private Fields ]

        #region [ Constructs ]

        /// <summary>
        /// Constructs
        /// </summary>
        static TS()
        {
            // Packs are loaded the first time any member of this class is used.
            Clear();
        }

        #endregion [ Constructs ]

        #region [ Supported Translations ]

        /// <summary>
        /// Sets the default translation language used by new threads
        /// </summary>
        /// <param name="value">New language to use in out application</param>
        /// <param name="storeInRegistry">Whether to store the language setting</param>
        public static void SetDefaultTranslationLanguage(CultureInfo value, bool storeInRegistry)
        {
            // Passing null, or the exact current culture object, clears the stored setting instead
            // of saving it.
            if (value is object && !ReferenceEquals(value, CultureInfo.CurrentCulture))
            {
                if (storeInRegistry)
                    m_Registry.Send(value.Name);

                // Only threads created afterwards pick up these defaults. The calling thread keeps
                // its culture.
                CultureInfo.DefaultThreadCurrentCulture = value;
                CultureInfo.DefaultThreadCurrentUICulture = value;
            }
            else
            {
                if (storeInRegistry)
                    m_Registry.Flush();
            }
        }

        /// <summary>
        /// Loads the default translation language from the stored setting, if it exists
        /// </summary>
        public static void LoadDefaultTranslationLanguageFromRegistry()
        {
            if (m_Registry.TryReceive(out string value))
            {
                try
                {
                    CultureInfo languageFromRegistry = CultureInfo.GetCultureInfo(value);

                    // A stored language is applied only if a loaded pack supports it. Otherwise
                    // the setting is removed so it is not retried.
                    if (SupportedTranslations.Contains(languageFromRegistry))
                        SetDefaultTranslationLanguage(languageFromRegistry, storeInRegistry: false);
                    else
                        m_Registry.Flush();
                }
                catch (Exception ex)
                {
                    // An unrecognised stored name throws here. The failure is logged and the
                    // stored value is left in place.
                    Log.WriteException(LogLevel.Warning, ex, "Unable to find the culture you registered '{0}'", value);
                }
            }
        }

        /// <summary>
        /// Returns CultureInfo
        /// </summary>
        /// <returns></returns>
        public static CultureInfo GetCultureInfo()
        {
            return CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Provide a hook where the host can overwrite the current culture/langauge
        /// </summary>
        public static Func<CultureInfo> GetTranslationLanguage { get; set; }

        /// <summary>
        /// Returns the current TranslationLanguage, falling back to CurrentCulture if not set
        /// </summary>
        /// <returns></returns>
        public static CultureInfo GetCurrentTranslationLanguage()
        {
            // If the hook is unset or returns null, the current culture is used.
            return GetTranslationLanguage?.Invoke() ?? CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Translation languages available
        /// </summary>
        public static HashSet<CultureInfo> SupportedTranslations
        {
            get
            {
                return m_SupportedTranslations;
            }
        }

        #endregion [ Supported Translations ]

        #region [ Clear ]

        /// <summary>
        /// Clears dictionary, used to clear cache of
        /// strings and javascript equivalent
        /// </summary>
        private static void Clear()
        {
            m_Dictionary.Clear();
            m_JsDictionary.Clear();
            m_JsDictionaryForHtml.Clear();
            m_DictionariesLoaded.Clear();

            UpdateDictionary();
        }

        #endregion [ Clear ]

        #region [ UpdateDictionaries ]

        /// <summary>
        /// Updates dictionary, tries to bring latest translations
        /// from the translation directory
        /// </summary>
        public static void UpdateDictionary()
        {
            // The default search root is the folder of the running executable.
            var processDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            var spd = (SpecifiedTranslationDirectory)
                    ?? processDirectory
                    ;

            if (!Directory.Exists(spd))
                return;

            var spdDirInfo = new DirectoryInfo(spd);
            var subDirs = spdDirInfo.GetDirectories();

            //Check the files, SEARCH_PATTERN - SEARCH_PATTERN_TRANSLATIONS_FILES
            List<FileInfo> foundTranslationsFiles = new List<FileInfo>();
            foreach (var dir in subDirs)
            {
                try
                {
                    // Only subfolders are searched, not the root folder itself. Within each
                    // subfolder the files are ordered newest first.
                    IOrderedEnumerable<FileInfo> files = dir.GetFiles(SEARCH_PATTERN_TRANSLATIONS_FILES, SearchOption.AllDirectories).OrderByDescending(_ => _.LastWriteTime);
                    if (files.Any())
                    {
                        foundTranslationsFiles.AddRange(files);
                    }
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Debug, ex, "Could not enumerate files inside " + dir.FullName);
                }
            }

            // If no translations were found, fall back to expanded translation files
            if (!foundTranslationsFiles.Any())
            {
                // Without packs in subfolders, loose XML files for the current culture are tried
                // instead.
                LoadTranslationsFromExpandedFiles();
                return;
            }

            CultureInfo[] allCultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            foreach (FileInfo fileInfo in foundTranslationsFiles)
            {
                // Files that match the .xml pattern here are opened as zip archives. A file that
                // is not a zip is read as a loose translation file instead.
                using (var fs = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var archive = OpenArchiveOrNull(fs))
                {
                    if (archive is null)
                    {
                        fs.Position = 0;
                        LoadTranslationStream(fs, LocateCultureInfoByArchive(null, fileInfo, processDirectory, allCultures));
                        continue;
                    }

                    // First, attempt to read from corresponding XML file, then parent folders, then local thread.
                    var culture = LocateCultureInfoByArchive(archive.Entries.FirstOrDefault(_ => _.Name.Equals("culture.xml")), fileInfo, processDirectory, allCultures);
                    bool addedNewAvaialbleTranslation = SupportedTranslations.Add(culture);

                    // Each archive entry whose name contains "_string.xml" is loaded as a string
                    // table for the archive's culture.
                    foreach (var stringTranslation in archive.Entries.Where(_ => _.Name.Contains("_string.xml")))
                    {
                        using (var unzipstream = stringTranslation.Open())
                        {
                            LoadTranslationStream(unzipstream, culture);
                        }
                    }
                }
            }

            // Check if current culture was not specified, and if it wasn't then change to default
            try
            {
                if (SupportedTranslations.Any() && CultureInfo.CurrentCulture is object)
                {
                    // An English current culture is never switched. Any other unsupported culture
                    // on this thread is changed to one loaded culture, and which one depends on
                    // HashSet order.
                    if (!CultureInfo.CurrentCulture.TwoLetterISOLanguageName.Equals("en", StringComparison.OrdinalIgnoreCase))
                    {
                        if (!SupportedTranslations.Contains(CultureInfo.CurrentCulture))
                        {
                            Thread.CurrentThread.CurrentCulture = SupportedTranslations.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // A stored language that no loaded pack provides is forgotten.
            if (m_Registry.TryReceive(out string cultureName))
            {
                if (!SupportedTranslations.Any(_ => _.Name == cultureName))
                {
                    m_Registry.Flush();
                }
            }
        }

        private static ZipArchive OpenArchiveOrNull(Stream stream)
        {
            try
            {
                return new ZipArchive(stream, ZipArchiveMode.Read, leaveOpen: true);
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        private static CultureInfo LocateCultureInfoByArchive(ZipArchiveEntry cultureEntry, FileInfo fileInfo, string rootDirectory, CultureInfo[] allCultures)
        {
            //Culture or Supportedtranslation attempt
            try
            {
                if (cultureEntry is object)
                {
                    using (var eStream = cultureEntry.Open())
                    {
                        var cultureXdoc = XDocument.Load(eStream);
                        var language = cultureXdoc.Root.Element("TwoLetterLanguageName")?.Value;
                        var culture = cultureXdoc.Root.Element("CultureName")?.Value;
                        if (!string.IsNullOrEmpty(language))
                        {
                            // The two parts are joined with a hyphen, so "de" and "AT" give
                            // "de-AT". An unknown name throws and is ignored, and the lookup falls
                            // through to the folder search.
                            return CultureInfo.GetCultureInfo(string.IsNullOrEmpty(culture) ? language : language + "-" + culture);
                        }
                    }
                }
            }
            catch (Exception) { }

            //Parent Attempt
            try
            {
                var dci = fileInfo.Directory;
                // This walks up the folders until the install root. If the file is not under the
                // root, Parent eventually becomes null, the exception is swallowed and the current
                // culture is used.
                while (dci.FullName != rootDirectory)
                {
                    // A folder name matches either a two-letter language such as "fr" or a full
                    // name such as "fr-CA". The comparison is case-sensitive.
                    var ci = allCultures.FirstOrDefault(_ => _.TwoLetterISOLanguageName.Equals(dci.Name) || _.Name.Equals(dci.Name));
                    if (ci != null)
                    {
                        return ci;
                    }

                    dci = dci.Parent;
                }
            }
            catch (Exception) { }

            //Host Thread attempt
            return CultureInfo.CurrentCulture;
        }

        /// <summary>
        /// Updates the global dictionary with
        /// latest key value pairs saved
        /// </summary>
        private static void LoadTranslationsFromExpandedFiles()
        {
            var spd = SpecifiedTranslationDirectory;
            if (spd is null)
            {
                var directory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
                // The loose-file folder is named after the current culture, trying the full name
                // first (e.g. "fr-CA") and then the two-letter name. When
                // SpecifiedTranslationDirectory is set, that folder is used as is.
                spd = Path.Combine(directory, CultureInfo.CurrentCulture.Name);
                if (!Directory.Exists(spd))
                {
                    spd = Path.Combine(directory, CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
                }
            }

            if (!Directory.Exists(spd))
                return;

            var files = Directory.EnumerateFiles(spd, "IntegritiTranslations_*.xml", SearchOption.AllDirectories);
            if (!files.Any())
                return;

            foreach (var file in files)
            {
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Loose files carry no culture of their own, so they are filed under the
                    // current culture.
                    LoadTranslationStream(stream, CultureInfo.CurrentCulture);
                }
            }
        }

        private static void LoadTranslationStream(Stream stream, CultureInfo cultureInfo)
        {
            // Create / Load our dictionary for a specific language
            if (!m_Dictionary.TryGetValue(cultureInfo.Name, out var singleLanguageDictionary))
            {
                // Dictionaries are created on first use per culture name, so several packs for one
                // culture merge into a single table. A repeated key keeps the value read first.
                m_Dictionary[cultureInfo.Name] = singleLanguageDictionary = new Dictionary<String, String>();
            }
            if (!m_DictionariesLoaded.TryGetValue(cultureInfo.Name, out var hs))
            {
                m_DictionariesLoaded[cultureInfo.Name] = hs = new HashSet<string>();
            }

            XPathDocument doc = new XPathDocument(stream);
            XPathNavigator nav = doc.CreateNavigator();

            // Select the <Entry></Entry> in <Translation><Entry></Entry>....</Translation>
            bool result = nav.MoveToChild(XPathNodeType.Element);
            result = nav.MoveToChild(XPathNodeType.Element);

            // The do/while reads the current node before testing, so the first child is always
            // processed.
            do
            {
                // Any literal "&amp;" sequence left in the entry's text is removed from the stored
                // translation.
                string translation = nav.Value.Replace("&amp;", "");
                string original = nav.GetAttribute("original", String.Empty);

                // An entry is stored only when both its translation and its original key are
                // non-blank.
                if (!string.IsNullOrWhiteSpace(translation))
                    if (!string.IsNullOrWhiteSpace(original))
                        if (!singleLanguageDictionary.ContainsKey(original))
                            singleLanguageDictionary[original] = translation;

                // Only the exact text "True" marks an entry as translated; "true" or "1" does not.
                // Only marked entries are exported to web pages.
                if (nav.GetAttribute("translated", String.Empty) == bool.TrueString)
                    hs.Add(original);

                result = nav.MoveToNext("Entry", String.Empty);
            }
            while (result);
        }

        #endregion [ UpdateDictionaries ]

        #region [ Translate ]

        /// <summary>
        /// Translates a string, if a translation is cached in
        /// memory, it returns the local translation, otherwise
        /// it returns the same string
        /// </summary>
        /// <param name="str">Text to translate</param>
        /// <returns>Returns translation saved in memory in a dictionary</returns>
        public static string Translate(string str)
        {
            // Null input gives null output. Blank input is returned unchanged by the lookup.
            if (str is null)
                return null;

            return Translate(GetCurrentTranslationLanguage(), str);
        }

        /// <summary>
        /// Translates a string, if a translation is cached in
        /// memory, it returns the local translation, otherwise
        /// it returns the same string
        /// </summary>
        /// <param name="language">Target Language</param>
        /// <param name="str">Text to translate</param>
        /// <returns>Returns translation saved in memory in a dictionary</returns>
        public static string Translate(CultureInfo language, string str)
        {
            return NotHumanReadableTranslate(str, language);
        }

        /// <summary>
        /// Translates a Powershell string, if a translation is cached in
        /// memory, it returns the local translation, otherwise
        /// it returns the same string
        /// </summary>
        /// <param name="str">Text to translate</param>
        /// <returns>Returns translation saved in memory in a dictionary</returns>
        public static string TranslatePS(string str)
        {
            return TranslatePS(GetCurrentTranslationLanguage(), str);
        }

        /// <summary>
        /// Translates a Powershell string, if a translation is cached in
        /// memory, it returns the local translation, otherwise
        /// it returns the same string
        /// </summary>
        /// <param name="language">Target Language</param>
        /// <param name="str">Text to translate</param>
        /// <returns>Returns translation saved in memory in a dictionary</returns>
        public static string TranslatePS(CultureInfo language, string str)
        {
            // Input is returned unchanged; no lookup is made.
            return str;
        }

        /// <summary>
        /// Translates a string, if a translation is cached in
        /// memory, it returns the local translation, otherwise
        /// it returns the same string.
        /// </summary>
        /// <remarks>
        /// In addition to rapidly finding a translation, the
        /// composition formatting is supported, therefore,
        /// the returned string might contain the requested
        /// parameters changed according to the format.
        /// </remarks>
        /// <param name="format">Format of the string</param>
        /// <param name="parameters">Parameters requested</param>
        /// <returns>Returns slightly changed string composition format</returns>
        public static string TranslateFS(string format, params object[] parameters)
        {
            return TranslateFS(GetCurrentTranslationLanguage(), format, parameters);
        }

        /// <summary>
        /// Translates a string, if a translation is cached in
        /// memory, it returns the local translation, otherwise
        /// it returns the same string.
        /// </summary>
        /// <remarks>
        /// In addition to rapidly finding a translation, the
        /// composition formatting is supported, therefore,
        /// the returned string might contain the requested
        /// parameters changed according to the format.
        /// </remarks>
        /// <param name="format">Format of the string</param>
        /// <param name="parameters">Parameters requested</param>
        /// <returns>Returns slightly changed string composition format</returns>
        public static string TranslateFS(CultureInfo language, string format, params object[] parameters)
        {
            string translation = NotHumanReadableTranslate(format, language);

            // If no parameters sent in, we must not do string formatting
            if (parameters.Length == 0)
                return translation;

            try
            {
                return string.Format(translation, parameters);
            }
            catch (FormatException fex)
            {
                // A warning is logged only when a translation was actually used, since a failing
                // source format would fail again below.
                if (!format.Equals(translation))
                    Log.WriteException(LogLevel.Warning, fex, "Unable to succesfully format translated input. Format: {0}, Translation: {1}", format, translation);
            }

            // Falls back to the untranslated format. This can still throw if the source format
            // itself is invalid.
            return string.Format(format, parameters);
        }

        /// <summary>
        /// Translates a string, if a translation is cached in
        /// memory, it returns the local translation, otherwise
        /// any valid HTML is returned as is.
        /// </summary>
        /// <remarks>
        /// This acts a slight modification of the
        /// Translate method. This was providing information
        /// against perfomance dealing with data once
        /// it needs parsing of Html is a method itself.
        /// Also, it creates validation of HTML after
        /// a normal translate is performed. This ensures
        /// javascript may be provided with HTML data.
        /// </remarks>
        /// <param name="str">Text to translate</param>
        /// <returns>Returns translation saved in memory in a dictionary or valid HTML</returns>
        public static string TranslateHtml(string str)
        {
            return TranslateHtml(GetCurrentTranslationLanguage(), str);
        }

        /// <summary>
        /// Translates a string, if a translation is cached in
        /// memory, it returns the local translation, otherwise
        /// any valid HTML is returned as is.
        /// </summary>
        /// <remarks>
        /// This acts a slight modification of the
        /// Translate method. This was providing information
        /// against perfomance dealing with data once
        /// it needs parsing of Html is a method itself.
        /// Also, it creates validation of HTML after
        /// a normal translate is performed. This ensures
        /// javascript may be provided with HTML data.
        /// </remarks>
        /// <param name="str">Text to translate</param>
        /// <returns>Returns translation saved in memory in a dictionary or valid HTML</returns>
        public static string TranslateHtml(CultureInfo language, string str)
        {
            return NotHumanReadableTranslateForHtml(str, language);
        }

        #endregion [ Translate ]

        #region [ GetJavascriptHashesToTranslatedStrings ]

        /// <summary>
        /// Returns current cache of javascript strings
        /// translated.
        /// </summary>
        /// <returns>Returns a dictionary to output to javascript, for proper translation</returns>
        public static Dictionary<string, string> GetJavascriptHashesToTranslatedStrings()
        {
            return GetJavascriptHashesToTranslatedStrings(GetCurrentTranslationLanguage());
        }

        /// <summary>
        /// Returns current cache of javascript strings
        /// translated.
        /// </summary>
        /// <param name="language">Target Language</param>
        /// <returns>Returns a dictionary to output to javascript, for proper translation</returns>
        public static Dictionary<string, string> GetJavascriptHashesToTranslatedStrings(CultureInfo language)
        {
            if (m_Dictionary.TryGetValue(language.Name, out var dict))
            {
                if (m_DictionariesLoaded.TryGetValue(language.Name, out var hs))
                {
                    // Only entries flagged as translated are returned. Keys are the MD5 hashes, so
                    // page scripts must hash their text the same way.
                    return dict
                        .Where(x => hs.Contains(x.Key))
                        .ToDictionary(x => x.Key, x => x.Value);
                }
            }

            return new Dictionary<string, string>();
        }

        #endregion [ GetJavascriptHashesToTranslatedStrings ]

        #region [ NotHumanReadableTranslate ]

        /// <summary>
        /// Translates a string synchronously using lookup
        /// in the memory cache. If it finds a key value pair
        /// corresponding to the input string, then, it
        /// replaces it with the translation
        /// </summary>
        /// <param name="text">String to translate</param>
        /// <param name="language">CultureInfo to use during translation</param>
        /// <returns>Returns Translation in case it exists, or the input itself</returns>
        private static string NotHumanReadableTranslate(string text, CultureInfo language)
        {
            if (string.IsNullOrWhiteSpace(text))
                return text;

            // The first result for each culture name and text pair is kept for the life of the
            // process. UpdateDictionary does not empty this cache, so text looked up before a
            // reload keeps its older result.
            return m_JsDictionary.GetOrAdd(Tuple.Create(language.Name, text), _ =>
            {
                var translation = GetTranslation(text, language.Name);
                // The product name is substituted after the lookup, so packs store the literal
                // "{ProductName}" placeholder and the cached value already holds the final name.
                return translation?.Replace("{ProductName}", m_ProductName);
            });
        }

        private static string NotHumanReadableTranslateForHtml(string text, CultureInfo language)
        {
            if (string.IsNullOrWhiteSpace(text))
                return text;

            return m_JsDictionaryForHtml.GetOrAdd(Tuple.Create(language.Name, text), _ =>
            {
                // Markup segments are returned as they are.
                string htmlEncodeIfNotContainsEquals(string segment)
                {
                    // A segment that starts with '<' is treated as markup and passed through
                    // untouched. Blank segments also pass through unchanged.
                    if (string.IsNullOrWhiteSpace(segment) || segment.FirstOrDefault() == '<')
                        return segment;

                    var tag = Regex.Match(segment, @"</?\w[^<>]*>");
                    if (tag.Success && tag.Index > 0)
                        return htmlEncodeIfNotContainsEquals(segment.Substring(0, tag.Index)) + htmlEncodeIfNotContainsEquals(segment.Substring(tag.Index));

                    // Encoding happens after translation, so characters such as '&' or '<' inside
                    // a translated text are escaped and cannot inject markup.
                    return WebUtility.HtmlEncode(NotHumanReadableTranslate(segment, language));
                }
                // The capture group keeps each matched run in the result. A matched run is text
                // right after a '>' and before a closing tag whose name is one word character. For
                // example, "<b>Hi</b>" splits into "<b>", "Hi" and "</b>".
                var splitString = Regex.Split(text, @"(?<=>)(.+?)(?=</\w>)");

                IEnumerable<String> s = splitString
                    .Select(htmlEncodeIfNotContainsEquals);

                return String.Join("", s);
            });
        }

        private static String GetTranslation(String text, String cultureName)
        {
            if (!m_Dictionary.TryGetValue(cultureName, out Dictionary<String, String> dictionary))
                return text;

            // Translation files are keyed by the MD5 hex of the source text, not by the text
            // itself, so every "original" attribute in a pack must hold that 32-character
            // lowercase hash.
            if (!dictionary.TryGetValue(Md5Hash(text), out string translation))
                return text;

            // If the source carries the placeholder but the translation dropped it, the source is
            // returned instead, so the product name still appears in the output.
            if (text.Contains("{ProductName}"))
            {
                if (!translation.Contains("{ProductName}"))
                    return text;
            }

            return translation;
        }

        #endregion

        #region [ Private Methods ]

        /// <summary>
        /// Returns an Md5 Hash in hexadecimal string to speed
        /// up the reference to the dictionary table
        /// </summary>
        /// <param name="input">String to return Md5 Hash from</param>
        /// <returns>Returns the string that represents the Md5 Hash</returns>
        private static String Md5Hash(String input)
        {
            var strbuilder = new StringBuilder();
            // Hashes the UTF-8 bytes. Each of the 16 bytes becomes two lowercase hex digits,
            // giving 32 characters.
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
            foreach (byte b in hash)
                strbuilder.Append(b.ToString("x2"));

            return strbuilder.ToString();
        }

        #endregion [ Private Methods ]
    }
}
