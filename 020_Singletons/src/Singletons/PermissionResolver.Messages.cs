namespace Singletons
{
    public partial class PermissionResolver
    {
        /// <summary>The log path header a resolution starts from (the text as given).</summary>
        private static string ForMessage(string message) => message;
    }

    /// <summary>
    /// The translated status texts the permission resolver reports by token number, read from this
    /// assembly's table of hidden strings (the token scheme is not pinned down by its callers).
    /// </summary>
    internal sealed class LanguageManager
    {
        public static LanguageManager Instance { get; } = new LanguageManager();

        public string GetTokenOrFallback(int token) => ResourceStrings.FromMilliseconds(token);
    }
}
