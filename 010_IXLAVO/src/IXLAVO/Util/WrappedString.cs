/*
 * Wraps a string in a reference type with a settable Text, and converts lists both ways by mapping
 * each element to or from Text, keeping order.
 */
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Util
{
    public class WrappedString
    {
        public WrappedString()
        { }

        public WrappedString(string text)
        {
            this.Text = text;
        }

        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }

        /// <summary>
        /// A null element throws here, since a.Text is read on it.
        /// </summary>
        public static List<string> ToStringList(IEnumerable<WrappedString> wrappedStrings)
        {
            return wrappedStrings.Select(a => a.Text).ToList();
        }

        public static List<WrappedString> ToWrappedStringList(IEnumerable<string> strings)
        {
            return strings.Select(a => new WrappedString(a)).ToList();
        }
    }
}
