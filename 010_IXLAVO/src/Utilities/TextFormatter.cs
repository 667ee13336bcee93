/*
 * Turns a format string with arguments, or an exception and its nested exceptions, into a single
 * log text, and keeps message formatting errors from escaping.
 */
using System;
using System.Text;

namespace Utilities
{
    internal static class TextFormatter
    {
        internal static string FormatMessage(string str, params object[] arg)
        {
            try
            {
                // With no arguments the string is returned as is, so literal braces such as "{x}"
                // need no escaping. A null arg array throws inside the try and lands in the catch.
                return (arg.Length > 0) ? String.Format(str, arg) : str;
            }
            catch (Exception e)
            {
                // A bad placeholder, for example "{1}" with one argument, yields this marker text
                // holding the original string, or "<null-str>" when str is null.
                return String.Format("[FormatError] Exception '{0}'", str != null ? str : "<null-str>", e.Message);
            }
        }

        internal static string FormatExceptionChain(Exception ex, string indent = "")
        {
            var sb = new StringBuilder();

            if (ex is AggregateException)
            {
                sb.Append(indent + "AggregateException:");
                foreach (Exception iex in ((AggregateException) ex).InnerExceptions)
                {
                    // Each aggregated exception goes on its own line, indented by two tabs, and
                    // recurses with one more tab of indent.
                    sb.Append(String.Format("\r\n{0}\t\t{1}", indent, FormatExceptionChain(iex, indent+"\t")));
                }
            }
            else
            {
                sb.Append(String.Format("{0}Exception: [{1}] {2}", indent, ex.GetType().Name, ex.Message));
            }

            // Put out the loader exceptions
            var typeLoadException = ex as System.Reflection.ReflectionTypeLoadException;
            if (typeLoadException != null)
            {
                foreach (Exception iex in typeLoadException.LoaderExceptions)
                {
                    sb.Append(String.Format("\r\n{0}\t\t{1}", indent, FormatExceptionChain(iex, indent+"\t")));
                }
            }


            // Inner exceptions keep the same indent. For A wrapping B the result is "Exception:
            // [A] a--INNER EXCEPTION--\r\nException: [B] b", with no line break before the marker.
            if ((ex = ex.InnerException) != null)
            {
                sb.Append("--INNER EXCEPTION--\r\n" + indent + FormatExceptionChain(ex, indent));
            }
            return sb.ToString();
        }
    
    }

}
