namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>
    /// Represents the action to perform when a parse error is encountered.
    /// </summary>
    public enum ParseErrorAction
    {
        /// <summary>
        /// Raises the ParseError event.
        /// </summary>
        RaiseEvent,

        /// <summary>
        /// Advances to the next line.
        /// </summary>
        AdvanceToNextLine,

        /// <summary>
        /// Throws a MalformedCsvException.
        /// </summary>
        ThrowException
    }
}
