/*
 * Three reactions to a CSV parse error: raise an event, skip the line, or throw.
 */
namespace LumenWorks.Framework.IO.Csv {
    public enum ParseErrorAction { RaiseEvent = 0, AdvanceToNextLine = 1, ThrowException = 2 }
}
