/*
 * Trimming flags for unquoted values, quoted values, or both, where All is 3.
 */
using System;

namespace LumenWorks.Framework.IO.Csv {
    [Flags]
    public enum ValueTrimmingOptions { None = 0, UnquotedOnly = 1, QuotedOnly = 2, All = UnquotedOnly | QuotedOnly }
}
