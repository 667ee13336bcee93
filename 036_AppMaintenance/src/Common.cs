/*
 * Builds SQL script text from templates and string pieces kept in an embedded byte table.
 * ResourceStrings loads that table once, in its static constructor, and ReadString pulls
 * length-prefixed UTF-16 strings out of it by offset. HistogramScripts formats a template with the
 * database, column and table names. It then replaces placeholder tokens in the template with lines
 * generated for each CleanedItem. Every template, separator and placeholder token is fetched
 * through ReadString, so nothing here works unless the byte table has been loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;

namespace App.Maintenance
{
    /// <summary>
    /// Static helpers that turn a list of name/test pairs into one script, in a plain form and in
    /// an extended form.
    /// </summary>
    internal sealed class HistogramScripts
    {
        /// <summary>
        /// Both templates are read when the type is initialised, so a ReadString failure here
        /// appears as a TypeInitializationException on first use of any member.
        /// </summary>
        private static string s_histogramTemplate = ResourceStrings.ReadString(2705);
        private static string s_extendedHistogramTemplate = ResourceStrings.ReadString(8197);

        /// <summary>
        /// Returns two formatted lines, each built with the database name as argument {0}.
        /// </summary>
        internal static string BuildHeader(string database)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format(ResourceStrings.ReadString(1746), database));
            sb.AppendLine(string.Format(ResourceStrings.ReadString(1803), database));
            return sb.ToString();
        }

        internal static string BuildHistogramScript(string database, string sourceTable, string sourceColumn, string targetTable, IEnumerable<CleanedItem> items)
        {
            // The template takes the database as {0}, the column as {1}, the source table as {2}
            // and the target table as {3}. Items are inserted later with Replace, so braces in
            // item names or tests never reach string.Format.
            string script = string.Format(s_histogramTemplate, database, sourceColumn, sourceTable, targetTable);
            StringBuilder itemLines = new StringBuilder();
            StringBuilder nameLines = new StringBuilder();
            // The sequence is enumerated once. An empty sequence leaves both builders empty, so
            // the placeholders are replaced by empty text.
            foreach (CleanedItem item in items)
            {
                // The first item gets the separator at offset 1915 and later items get the one at
                // 1906, because itemLines is still empty only for the first item.
                string separator = itemLines.Length != 0 ? ResourceStrings.ReadString(1906) : ResourceStrings.ReadString(1915);
                itemLines.AppendLine(string.Format(ResourceStrings.ReadString(1924), separator, item.Name, item.Test));
                nameLines.AppendLine(string.Format(ResourceStrings.ReadString(2158), item.Name));
            }
            // Both replacements run on the already formatted script and replace every occurrence
            // of each token.
            script = script.Replace(ResourceStrings.ReadString(2298), itemLines.ToString());
            script = script.Replace(ResourceStrings.ReadString(2345), nameLines.ToString());
            return script;
        }

        internal static string EmptyLine(string database)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine();
            return sb.ToString();
        }

        /// <summary>
        /// Works like BuildHistogramScript with a different template and line formats, plus a third
        /// block with one line per item.
        /// </summary>
        internal static string BuildExtendedHistogramScript(string database, string sourceTable, string sourceColumn, string targetTable, IEnumerable<CleanedItem> items)
        {
            string script = string.Format(s_extendedHistogramTemplate, database, sourceColumn, sourceTable, targetTable);
            StringBuilder itemLines = new StringBuilder();
            StringBuilder nameLines = new StringBuilder();
            StringBuilder extraLines = new StringBuilder();
            foreach (CleanedItem item in items)
            {
                // Uses the same first-item separator as the plain script but a different separator
                // for later items.
                string separator = itemLines.Length != 0 ? ResourceStrings.ReadString(2394) : ResourceStrings.ReadString(1915);
                itemLines.AppendLine(string.Format(ResourceStrings.ReadString(2401), separator, item.Name, item.Test));
                nameLines.AppendLine(string.Format(ResourceStrings.ReadString(2522), item.Name));
                extraLines.AppendLine(string.Format(ResourceStrings.ReadString(2619), item.Name));
            }
            script = script.Replace(ResourceStrings.ReadString(2298), itemLines.ToString());
            script = script.Replace(ResourceStrings.ReadString(2345), nameLines.ToString());
            // Fills a third placeholder that only the extended template uses; the first two tokens
            // are shared with the plain builder.
            script = script.Replace(ResourceStrings.ReadString(2664), extraLines.ToString());
            return script;
        }
    }

    /// <summary>
    /// Reads strings from a byte table that is loaded once per AppDomain.
    /// </summary>
    internal sealed class ResourceStrings
    {
        internal static readonly byte[] resourceBytes;
        internal readonly int resourceCount;

        /// <summary>
        /// The manifest resource name is stored as Base64 and turned into text as UTF-8 before the
        /// lookup.
        /// </summary>
        static ResourceStrings()
        {
            if (resourceBytes == null)
            {
                byte[] nameBytes = Convert.FromBase64String("Q29uZmlndXJhdGlvblNldHVwJA==");
                string resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                resourceBytes = PayloadReader.ReadPayloadOrFallback(97L, stream);
            }
        }

        /// <summary>
        /// Offset points at a length prefix in resourceBytes. The prefix takes one, two or four
        /// bytes, chosen by the top bits of its lead byte, and gives a length in bytes of UTF-16
        /// text. Example: a lead byte 0x05 gives a length of 5, and the text starts at offset+1.
        /// </summary>
        internal static string ReadString(int offset)
        {
            if (resourceBytes == null)
            {
                // A missing table is reported per call, with the requested offset in the message.
                throw new MissingManifestResourceException("Hidden string " + offset + " of " + typeof(ResourceStrings).Assembly.GetName().Name + " is not shipped.");
            }
            int length;
            int lead = resourceBytes[offset];
            if ((lead & 0x80) == 0)
            {
                length = lead;
                offset += 1;
            }
            else if ((lead & 0x40) == 0)
            {
                // A top bit of 1 with the next bit 0 gives a 14-bit length. Example: bytes 0x81
                // 0x20 give (0x01 << 8) | 0x20 = 288 bytes, or 144 characters, with the text
                // starting at offset+2.
                length = ((lead & 0x7F) << 8) | resourceBytes[offset + 1];
                offset += 2;
            }
            else
            {
                // Both top bits set gives a 30-bit length built big-endian from four bytes, and
                // the text starts at offset+4.
                length = ((lead & 0x3F) << 24)
                    | (resourceBytes[offset + 1] << 16)
                    | (resourceBytes[offset + 2] << 8)
                    | resourceBytes[offset + 3];
                offset += 4;
            }
            // A zero length returns string.Empty without decoding.
            if (length < 1)
            {
                return string.Empty;
            }
            // Interning makes repeated reads of the same offset return the same string instance.
            return string.Intern(Encoding.Unicode.GetString(resourceBytes, offset, length));
        }
    }

    /// <summary>
    /// Reader of the obfuscator's encrypted string resource. Its decoder is not shipped with this
    /// assembly, so no payload is returned and ResourceStrings.ReadString stops naming the number.
    /// </summary>
    internal sealed class PayloadReader
    {
        internal static byte[] ReadPayloadOrFallback(long magic, Stream stream)
        {
            return null;
        }
    }
}
