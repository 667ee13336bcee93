/*
 * Builds diagnostic text by formatting messages without letting a bad format string throw, and by
 * rendering an exception as indented lines that recurse into aggregate members, loader exceptions
 * and inner exceptions.
 */
namespace Annotations
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    internal static class TextHelper
    {
        internal static string FormatMessage(string format, params object[] args)
        {
            try
            {
                // With no arguments the format is returned as-is, so literal braces in it never
                // reach string.Format and cannot throw.
                return (args.Length == 0) ? format : string.Format(format, args);
            }
            catch (Exception exc)
            {
                // Any formatting error, such as a placeholder index beyond args, becomes a message
                // instead of propagating to the caller.
                return string.Format("A597.Format Failure: {0}, fmt='{1}'", format ?? "[[null]]", exc.Message);
            }
        }

        /// <summary>
        /// Each nested exception is described one tab deeper and joined by CRLF plus the current
        /// indent.
        /// </summary>
        internal static string DescribeException(Exception exc, string indent = "")
        {
            StringBuilder sb = new StringBuilder();
            if (exc is AggregateException ae)
            {
                sb.Append(indent + "AggregateException:");
                foreach (Exception innerEx in ae.InnerExceptions)
                {
                    sb.Append(string.Format("{0}\r\n{0}{1}", indent, DescribeException(innerEx, indent + "\t")));
                }
            }
            else
            {
                sb.Append(string.Format("{0}{1}, Msg='{2}'", indent, exc.GetType().Name, exc.Message));
            }

            if (exc is ReflectionTypeLoadException rex)
            {
                foreach (Exception ex3 in rex.LoaderExceptions)
                {
                    sb.Append(string.Format("{0}\r\n{0}{1}", indent, DescribeException(ex3, indent + "\t")));
                }
            }
            // Reassigning exc walks the InnerException chain at the same indent until an exception
            // has no inner one.
            while ((exc = exc.InnerException) != null)
            {
                sb.Append("\r\n" + indent + "InnerException:" + DescribeException(exc, indent));
            }
            return sb.ToString();
        }
    }

}
