namespace Singletons
{
    // Texts of the server's custom enhancement runs (CustomEnhancementRunner, EnhancementRegistry).
    internal static partial class LocalizableStrings
    {
        public const string STR_LAZY_LOAD_FailedToRunScript = "Custom enhancement {0} not run: {1}";
        public const string STR_LAZY_LOAD_ScriptFailed = "The custom enhancement script failed to run.";
        public const string STR_LAZY_LOAD_ScriptErrors = "Check the script for errors.";
        public const string STR_LAZY_LOAD_ErrorParsingOptionalParamaters = "Error parsing the optional parameters of custom enhancement {0}";
        public const string STR_LAZY_LOAD_BuiltAndCached = "Custom enhancement {0} built and cached: {1}";
        public const string STR_LAZY_LOAD_BuildForLoad = "Custom enhancement plug-in {0} built for load: {1}";
        public const string STR_LAZY_LOAD_PluginExecutionFailed = "Custom enhancement plug-in {0} failed";

        public static string Translate(string text) => IXLAVO.Util.TS.Translate(text);
    }
}
