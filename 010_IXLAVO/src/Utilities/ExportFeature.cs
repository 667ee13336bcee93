/*
 * Export bit flags, powers of two though not in declaration order: Bom is 4, Quotes is 8.
 */
using System;

namespace Utilities {
    [Flags]
    public enum ExportFeature {
        None = 0,
        Header = 1,
        Footer = 2,
        Quotes = 8,
        Bom = 4,
        Crlf = 16,
        Utf8 = 32
    }
}
