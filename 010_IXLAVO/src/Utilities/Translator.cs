/*
 * Loads translated strings from XML files into per-culture dictionaries keyed by a hash of the
 * source text, and serves plain, formatted and markup lookups through caches. Files come either
 * from zip archives found in subdirectories of the executable's folder (or OverrideDirectory) or,
 * when none exist, as loose XML in a folder named after the current culture. The static
 * constructor clears all state and loads once, so the first use of the class already sees filled
 * dictionaries. Lookups resolve a culture (the delegate, else the current culture) and fall back
 * to the source text when no entry exists. A stored language setting is written by
 * SetCurrentCulture, applied by ApplySavedLanguage and cleared by LoadTranslations when it names a
 * culture that was not loaded.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Globalization;
using System.IO.Compression;
using IXLAVO.Logging;

namespace Utilities{
	public static class Translator{
		const string TranslationFilePattern = "IntegritiTranslations_*.xml";

		/// <summary>
		/// Culture name to (hash key to translated text), filled by ReadTranslationStream, where
		/// the first value read for a key wins.
		/// </summary>
		static readonly Dictionary<string, Dictionary<string, string>> translationsByCulture;
		/// <summary>
		/// Memo of final plain results keyed by (culture name, source text); misses are stored too,
		/// as the source text, so each pair is computed only once.
		/// </summary>
		static readonly ConcurrentDictionary<Tuple<string, string>, string> translationCache;
		/// <summary>
		/// Same key shape as translationCache, but holds whole reassembled markup strings from
		/// LookupHtmlTranslation.
		/// </summary>
		static readonly ConcurrentDictionary<Tuple<string, string>, string> htmlTranslationCache;
		/// <summary>
		/// Per culture, the keys whose Translation element carries state
		/// "needs-review-translation", including keys whose text was empty.
		/// </summary>
		static readonly Dictionary<string, HashSet<string>> incompleteByCulture;
		static readonly ITextBuffer languageSetting;
		public static string OverrideDirectory = null;

		public static Func<CultureInfo> GetTranslationLanguage { get; set; }

		/// <summary>
		/// A null delegate, or a delegate that returns null, both fall back to the current culture.
		/// </summary>
		public static CultureInfo ResolveTranslationCulture() => GetTranslationLanguage?.Invoke() ?? CultureInfo.CurrentCulture;

		static readonly HashSet<CultureInfo> supportedTranslations = new HashSet<CultureInfo>();
		public static HashSet<CultureInfo> SupportedTranslations => supportedTranslations;

		static Translator() {
			translationsByCulture = new Dictionary<string, Dictionary<string, string>>();
			translationCache = new ConcurrentDictionary<Tuple<string, string>, string>();
			htmlTranslationCache = new ConcurrentDictionary<Tuple<string, string>, string>();
			incompleteByCulture = new Dictionary<string, HashSet<string>>();
			languageSetting = SettingsStoreFactory.Create();
			InitTranslationFiles();
		}

		/// <summary>
		/// The caches are cleared with the dictionaries because cached results would otherwise keep
		/// returning text from before the reload.
		/// </summary>
		static void InitTranslationFiles() {
			translationsByCulture.Clear();
			translationCache.Clear();
			htmlTranslationCache.Clear();
			incompleteByCulture.Clear();
			LoadTranslations();
		}

		public static void SetCurrentCulture(CultureInfo culture, bool persist) {
			// A non-null culture different from the current one becomes the default for threads
			// and is saved only when persist is set.
			if (culture != null && culture != CultureInfo.CurrentCulture) {
				if (persist) {
					languageSetting.SetText(culture.Name);
				}
				CultureInfo.DefaultThreadCurrentCulture = culture;
				CultureInfo.DefaultThreadCurrentUICulture = culture;
				return;
			}
			// Reaching here means the culture was null or already current; persisting then removes
			// the saved choice instead of writing one.
			if (persist) {
				languageSetting.Clear();
			}
		}

		public static void ApplySavedLanguage() {
			// A saved name that is not among the loaded cultures is erased; a name that cannot be
			// parsed throws, is logged with the name, and stays stored.
			if (languageSetting.TryGetText(out string savedLanguage)) {
				try {
					var culture = CultureInfo.GetCultureInfo(savedLanguage);
					if (SupportedTranslations.Contains(culture)) {
						SetCurrentCulture(culture, false);
					}
					else {
						languageSetting.Clear();
					}
				}
				catch (Exception e) {
					Log.WriteException(LogLevel.Warning, e, ErrorMessages.Resolve(16588), new object[] { savedLanguage });
				}
			}
		}

		public static CultureInfo GetCurrentCulture() {
			return CultureInfo.CurrentCulture;
		}

		public static void LoadTranslations() {
			//this load Translations from Files inside ISO_639_1_CultureCode Named Directories
			//this method handles loading them in either on startup or on request

			string codeBase = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
			var dir = OverrideDirectory ?? codeBase;

			if (!Directory.Exists(dir)) {
				return;
			}

			DirectoryInfo directory = new DirectoryInfo(dir);

			DirectoryInfo[] subdirectories = directory.GetDirectories();
			var zipFiles = new List<FileInfo>();

			// Only subdirectories are searched, not files directly in dir; within each one,
			// matches are ordered newest first, so a newer file's entries win over older ones for
			// the same culture.
			foreach (var subdirectory in subdirectories) {
				try {
					// Files matching the XML name pattern are opened below as zip archives.
					var containedZips = subdirectory.GetFiles(TranslationFilePattern, SearchOption.AllDirectories)?.OrderByDescending(w => w.LastWriteTime);

					if (containedZips.Any()) {
						zipFiles.AddRange(containedZips);
					}
				}
				catch (Exception e) {
					Log.WriteException(LogLevel.Debug, e, "Failed while trying to read ziped Translations within culture directory: " + subdirectory.FullName);
				}
			}

			// With no archives at all, loose XML files in the current culture's folder are read
			// instead.
			if (!zipFiles.Any()) {
				ReadFilesLocal();
			}
			else {
				CultureInfo[] allCultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
				foreach (var Translationszip in zipFiles) {
					using (FileStream zipToOpen = new FileStream(Translationszip.FullName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
						using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Read)) {

							// The culture comes from the archive's fixed-name descriptor entry
							// when present, otherwise from folder names.
							var cultureinfo = DetermineCultureForZip(archive.Entries.FirstOrDefault(w => w.Name.Equals("IntegritiTranslations.iro")), Translationszip, codeBase, allCultures);
							var x = SupportedTranslations.Add(cultureinfo);

							// Every entry whose name contains the prefix is read into the same
							// culture; the descriptor entry lacks the underscore and is skipped.
							foreach (var entry in archive.Entries.Where(w => w.Name.Contains("IntegritiTranslations_"))) {
								using (var stream = entry.Open()) {
									ReadTranslationStream(stream, cultureinfo);
								}
							}
						}
					}
				}
			}

            //if there are any new common languages to this region, we need to twin the current language settings to it.
            try {
                // When the current culture is not English and has no loaded translations, the
                // calling thread switches to whichever supported culture the set enumerates first;
                // any exception here is ignored.
                if (SupportedTranslations.Any() && CultureInfo.CurrentCulture!=null ) {
                    if (!CultureInfo.CurrentCulture.TwoLetterISOLanguageName.Equals("en", StringComparison.OrdinalIgnoreCase)) {
                        if (!SupportedTranslations.Contains(CultureInfo.CurrentCulture)) {
                            Thread.CurrentThread.CurrentCulture = SupportedTranslations.FirstOrDefault();
                        }
                    }
                }
            }
            catch (Exception) {
            }

            // The saved setting is erased when its exact Name matches no loaded culture.
            if (languageSetting.TryGetText(out string configLang)) {
                if (!SupportedTranslations.Any(w => w.Name == configLang)) {
                    languageSetting.Clear();
                }
            }
        }

        /// <summary>
        /// Tries the descriptor first: Header gives the language and ProcessId the country, so "de"
        /// and "AT" give "de-AT". Otherwise it walks up from the zip's folder towards baseDir,
        /// matching each folder name against a two-letter code or full culture name, so
        /// ".../fr/pack" checks "pack", then "fr". Failing both, it returns the current culture;
        /// errors in either step silently move on.
        /// </summary>
        static CultureInfo DetermineCultureForZip(ZipArchiveEntry translationEntry, FileInfo Translationszip, string baseDir, CultureInfo[] allCultures) {
            try {
                if (translationEntry != null) {
                    using (Stream stream = translationEntry.Open()) {
                        var doc = XDocument.Load(stream);
                        var languageCode = doc.Root.Element("Header")?.Value;
                        string countryCode = doc.Root.Element("ProcessId")?.Value;

                        if (!string.IsNullOrEmpty(languageCode)) { return CultureInfo.GetCultureInfo(!string.IsNullOrEmpty(countryCode) ? (languageCode + "-" + countryCode) : languageCode); }
                    }
                }
            }
            catch (Exception) {
            }

            try {
                var zipDirectory = Translationszip.Directory;
                // If the zip does not lie under baseDir, the walk reaches the root, Parent becomes
                // null, and the resulting exception is caught, giving the current culture.
                while (!zipDirectory.FullName.Equals(baseDir)) {
                    var culture = allCultures.FirstOrDefault(w => w.TwoLetterISOLanguageName.Equals(zipDirectory.Name) || w.Name.Equals(zipDirectory.Name));
                    if (culture != null) { return culture; }
                    zipDirectory = zipDirectory.Parent;
                }
            }
            catch (Exception) {
            }

            return CultureInfo.CurrentCulture;
        }

		/// <summary>
		/// Prefers a folder named by the full culture name such as "en-GB", then the two-letter
		/// name "en"; an override directory is used as it is, and every file found is loaded under
		/// the current culture.
		/// </summary>
		static void ReadFilesLocal() {
			var dir = OverrideDirectory;
			if (dir == null) {
				var codeBase = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
				dir = Path.Combine(codeBase, CultureInfo.CurrentCulture.Name);
				if (!Directory.Exists(dir)) {
					dir = Path.Combine(codeBase, CultureInfo.CurrentCulture.TwoLetterISOLanguageName);
				}
			}

			if (!Directory.Exists(dir)) { return; }

			var filePaths = Directory.EnumerateFiles(dir, "IntegritiTranslations_*.xml", SearchOption.AllDirectories);
			if (!filePaths.Any()) { return; }
			foreach (var filePath in filePaths) {
				ReadTranslationStream(new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read), CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// Reads a root element whose children hold text with a "key" attribute; the first child is
		/// read whatever its name, later siblings only when named Translation in no namespace.
		/// </summary>
		static void ReadTranslationStream(Stream stream, CultureInfo culture) {
			if (!translationsByCulture.TryGetValue(culture.Name, out var transations)) {
				translationsByCulture[culture.Name] = transations = new Dictionary<string, string>();
			}
			if (!incompleteByCulture.TryGetValue(culture.Name, out var incompleteTranslations)) {
				incompleteByCulture[culture.Name] = incompleteTranslations = new HashSet<string>();
			}

			var doc = new XPathDocument(XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }));
			var nav = doc.CreateNavigator();
			nav.MoveToChild(XPathNodeType.Element);
			// If the root has no child element, the navigator stays on the root and the loop still
			// reads the root once.
			var c = nav.MoveToChild(XPathNodeType.Element);
			do {
				// Carriage returns are removed, so CRLF line breaks in the files become "\n".
				var translated = nav.Value.Replace("\r", "");
				var key = nav.GetAttribute("key", "");
				if (!string.IsNullOrWhiteSpace(translated)) {
					if (!string.IsNullOrWhiteSpace(key)) {
						// A key already present keeps its first value; later duplicates are
						// ignored.
						if (!transations.ContainsKey(key)) {
							transations[key] = translated;
						}
					}
				}
				var state = nav.GetAttribute("state", "");
				if (state == "needs-review-translation") { var success = incompleteTranslations.Add(key); }
			} while (nav.MoveToNext("Translation", ""));
		}

		// the idea is not to convert every request with a language change in all caches, but to cache a known set of values and only convert specific requests to the target language
		public static string Translate(string text) {
			// Null returns null; empty or whitespace text passes through LookupTranslation
			// unchanged.
			if (text == null) return null;
			return Translate(ResolveTranslationCulture(), text);
		}
		public static string Translate(CultureInfo culture, string text) {
			return LookupTranslation(text, culture);
		}

		public static string Passthrough(string text) {
			return Passthrough(ResolveTranslationCulture(), text);
		}
		/// <summary>
		/// Returns the text unchanged; the culture is not used.
		/// </summary>
		public static string Passthrough(CultureInfo culture, string text) {
			return text;
		}

		public static string TranslateFormat(string format, params object[] args) {
			return TranslateFormat(ResolveTranslationCulture(), format, args);
		}

		/// <summary>
		/// Formats with the translated pattern first; if its placeholders do not fit args, such as
		/// "{0} von {2}" with two args, the error is logged (only when the translation differs) and
		/// the source pattern is used. With no args the result is returned unformatted.
		/// </summary>
		public static string TranslateFormat(CultureInfo culture, string format, params object[] args) {
            var v = LookupTranslation(format, culture);

			if (args.Length == 0) {
				return v;
			}			

			try {
				return string.Format(v, args);
			}
			catch (FormatException fe) {
				if (!format.Equals(v)) { Log.WriteException(LogLevel.Warning, fe, "Translate(Culture,string,object[]): Failed formatting string: " + format + " Due To Translation:: " + v); }
			}

			return string.Format(format, args);
		}

		public static string TranslateEncoded(string text) {
			return TranslateEncoded(ResolveTranslationCulture(), text);
		}
		public static string TranslateEncoded(CultureInfo culture, string text) {
			return LookupHtmlTranslation(text, culture);
		}

		public static Dictionary<string, string> GetTranslations() {
			return GetTranslations(ResolveTranslationCulture());
		}

		/// <summary>
		/// Returns a new dictionary holding only entries flagged as needing review, keyed by hash;
		/// a culture without loaded data gives an empty one.
		/// </summary>
		public static Dictionary<String, String> GetTranslations(CultureInfo culture) {
			if (translationsByCulture.TryGetValue(culture.Name, out var translations)) {
				if (incompleteByCulture.TryGetValue(culture.Name, out var incompleteTranslations)) {
					return translations.Where(w => incompleteTranslations.Contains(w.Key)).ToDictionary(w => w.Key, w => w.Value);
				}
			}
			return new Dictionary<string, string>();
		}

		static string LookupTranslation(string text, CultureInfo culture) {
			if (string.IsNullOrWhiteSpace(text))//nothing to translate
				return text;//don't add empty values as keys
			// The product-name literals are then replaced with AppIdentity names, including in the
			// fallback source text, and the result is cached per culture name and text.
			return translationCache.GetOrAdd(Tuple.Create(culture.Name, text), w => {
				var value = FindTranslation(text, culture.Name);
				return value?.Replace("IntegritiÂ®", AppIdentity.CUSTOMER_FACING_NAME)?.Replace("Cannon Intelligence Analytics Platform", AppIdentity.CUSTOMER_FACING_LONG_NAME);
			});
		}


		static string LookupHtmlTranslation(string text, CultureInfo culture) {
			if (string.IsNullOrWhiteSpace(text))//nothing to translate
				return text;//don't add empty values as keys
			return htmlTranslationCache.GetOrAdd(Tuple.Create(culture.Name, text), w => {
				// The capture group keeps tags as their own pieces, so "Save <b>now</b>" splits
				// into "Save ", "<b>", "now", "</b>", "". Tags and blank pieces stay as they are;
				// each text piece is looked up alone and then HTML-encoded, so text broken by tags
				// needs an entry per piece.
				IEnumerable<string> groups = Regex.Split(text, "(<.+?>)");
				groups = groups.Select(segment =>
					string.IsNullOrWhiteSpace(segment) || segment.FirstOrDefault() == '<'
						? segment
						: WebUtility.HtmlEncode(LookupTranslation(segment, culture))
				);
				return string.Join("", groups);
			});
		}

		/// <summary>
		/// The source text is hashed because the dictionaries are keyed by hash; a translation is
		/// rejected when the source contains the marked product-name literal but the translation
		/// does not.
		/// </summary>
		static string FindTranslation(string text, string cultureName) {//culture-name
			if (!translationsByCulture.TryGetValue(cultureName, out var translations))
				return text;
			if (!translations.TryGetValue(HashKey(text), out var result))
				return text;
			if (text.Contains("IntegritiÂ®")) {
				if (!result.Contains("IntegritiÂ®")) {
					return text;
				}
			}

			return result;
		}

		/// <summary>
		/// Lowercase hex of the MD5 of the UTF-8 bytes, 32 characters, which must match the key
		/// attributes in the files.
		/// </summary>
		static string HashKey(string value) {
			StringBuilder sb = new StringBuilder();
			foreach (byte b in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(value))) sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}
}
