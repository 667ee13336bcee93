namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>
    /// Represents the action taken when a field is missing.
    /// </summary>
    public enum MissingFieldAction
    {
        /// <summary>
        /// Throws a MissingFieldCsvException.
        /// </summary>
        ParseError,

        /// <summary>
        /// Replaces the missing field value by an empty string.
        /// </summary>
        ReplaceByEmpty,

        /// <summary>
        /// Replaces the missing field value by null.
        /// </summary>
        ReplaceByNull
    }
}
