namespace IXLAVO.Util
{
    /// <summary>
    /// The language every translatable string falls back to (the same "en-GB" as
    /// Utilities.TranslationStore uses).
    /// </summary>
    public static class IRCultureInfo
    {
        public const string InvariantLanguageTwoLetterCode = "en-GB";
    }
}
