using System;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>
    /// Represents the value trimming options.
    /// </summary>
    [Flags]
    public enum ValueTrimmingOptions
    {
        /// <summary>
        /// No trimming.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Trims only unquoted values.
        /// </summary>
        UnquotedOnly = 0x1,

        /// <summary>
        /// Trims only quoted values.
        /// </summary>
        QuotedOnly = 0x2,

        /// <summary>
        /// Trims all values.
        /// </summary>
        All = UnquotedOnly | QuotedOnly,
    }
}
