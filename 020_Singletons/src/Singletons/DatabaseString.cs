namespace Singletons
{
    /// <summary>
    /// Messages of the review sessions' errors.
    /// </summary>
    internal static class DatabaseString
    {
        internal const string EntityTypeMapRequired = "A query filter is required to query reviews.";
    }
}
