/*
 * Three choices, 0 to 2, for a missing CSV field: parse error, empty, or null.
 */
namespace LumenWorks.Framework.IO.Csv {
    public enum MissingFieldAction { ParseError = 0, ReplaceByEmpty = 1, ReplaceByNull = 2 }
}
