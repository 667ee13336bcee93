using System;

namespace Utilities {
    [Flags]
    public enum ExportFeature {
        /// <summary>
        /// None is zero, the value of an unset field.
        /// </summary>
        None = 0,
        Header = 1,
        Footer = 2,
        Quotes = 3,
        Bom = 4,
        Crlf = 5,
        Utf8 = 6
    }
}
