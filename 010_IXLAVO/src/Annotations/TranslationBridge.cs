/*
 * Forwards every translation call unchanged to IXLAVO.Util.TS and keeps no state of its own. It
 * offers five kinds of lookup (plain, PS, format, HTML and JavaScript hash maps), each with and
 * without a CultureInfo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Annotations
{
    /// <summary>
    /// Passing true makes any code that references this class fail to compile, and
    /// EditorBrowsableState.Never hides the class from editor completion lists.
    /// </summary>
    [Obsolete("DO NOT USE", true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class TranslationBridge

    {

        public static string Translate(string str) { return IXLAVO.Util.TS.Translate(str); }
        /// <summary>
        /// Each overload without a CultureInfo leaves the language choice to TS.
        /// </summary>
        public static string Translate(CultureInfo language, string str) { return IXLAVO.Util.TS.Translate(language, str); }

        public static string TranslatePs(string str) { return IXLAVO.Util.TS.TranslatePS(str); }
        public static string TranslatePs(CultureInfo language, string str) { return IXLAVO.Util.TS.TranslatePS(language, str); }

        /// <summary>
        /// The params array is handed on as a single array to TranslateFS.
        /// </summary>
        public static string TranslateFormat(string format, params object[] parameters) { return IXLAVO.Util.TS.TranslateFS(format, parameters); }
        public static string TranslateFormat(CultureInfo language, string format, params object[] parameters) { return IXLAVO.Util.TS.TranslateFS(language, format, parameters); }

        public static string TranslateHtml(string str) { return IXLAVO.Util.TS.TranslateHtml(str); }
        public static string TranslateHtml(CultureInfo language, string str) { return IXLAVO.Util.TS.TranslateHtml(language, str); }

        /// <summary>
        /// Returns TS's dictionary from hashes to translated strings directly.
        /// </summary>
        public static Dictionary<string, string> GetJavascriptTranslations() { return IXLAVO.Util.TS.GetJavascriptHashesToTranslatedStrings(); }
        public static Dictionary<string, string> GetJavascriptTranslations(CultureInfo language) { return IXLAVO.Util.TS.GetJavascriptHashesToTranslatedStrings(language); }


    }
}
