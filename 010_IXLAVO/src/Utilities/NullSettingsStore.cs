/*
 * A text store that stores nothing: every member only writes a warning to the log, and TryGetText
 * always reports that no text is stored.
 */
using IXLAVO.Logging;


namespace Utilities
{
    class NullSettingsStore : ITextBuffer
    {
        public NullSettingsStore() { }


        public void Clear()
            => Log.Write(LogLevel.Warning, "No implementation for saving DefaultTextTranslationLanguage.");


        public void SetText(string value)
            => Log.Write(LogLevel.Warning, "No implementation for loading  DefaultTextTranslationLanguage.");


        public bool TryGetText(out string value)
        {
            Log.Write(LogLevel.Warning, "No implementation for saving DefaultTextTranslationLanguage.");
            value = null;
            return false;
        }
    }
}
