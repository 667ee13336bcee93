/*
 * Carries a CSV parse error to event handlers. Error is fixed, while Action starts at the given
 * default and a handler can reassign it to change the action taken.
 */
namespace LumenWorks.Framework.IO.Csv
{
    using System;

    public class ParseErrorEventArgs : EventArgs
    {
        public ParseErrorEventArgs(MalformedCsvException error, ParseErrorAction defaultAction)
        {
            Error = error;
            Action = defaultAction;
        }

        public MalformedCsvException Error { get; }

        public ParseErrorAction Action { get; set; }
    }
}
