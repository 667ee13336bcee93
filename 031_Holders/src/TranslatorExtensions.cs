using System;
using System.Collections.Generic;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    /// <summary>
    /// Small value helpers the model translator's writers call on plain values: text formatting and
    /// translation, the byte length of a name in the controller's terminal encoding, hex text of raw
    /// card bytes, a count capped at a record's capacity, and the byte order of IP fields.
    /// </summary>
    internal static class TranslatorExtensions
    {
        /// <summary>string.Format with this text as the format.</summary>
        internal static string formatWith(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>The text in the current language (joined to the common translator).</summary>
        internal static string Localize(this string text)
        {
            return IXLAVO.Util.TS.Translate(text);
        }

        /// <summary>The number of bytes the text takes in the controller's terminal encoding.</summary>
        internal static int GetByteCount(this string text)
        {
            return CommonCodebase.GetCurrentTerminalEncoder().GetByteCount(text);
        }

        /// <summary>The bytes as hex digits, two per byte.</summary>
        internal static string GetHexString(this byte[] bytes)
        {
            var text = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                text.Append(b.ToString("X2"));
            }
            return text.ToString();
        }

        /// <summary>The count, but no more than max.</summary>
        internal static int CountToMaxOrDefault(this int count, int max)
        {
            return Math.Min(count, max);
        }

        /// <summary>The reader in the given slot, or null when the slot holds none (the reader builder then makes one).</summary>
        internal static Reader GetDevice(this List<Reader> readers, int slot)
        {
            return slot < readers.Count ? readers[slot] : null;
        }

        /// <summary>The enum value's number (the action writer's warning names the action kind by it).</summary>
        internal static int GetEnumValue(this Enum value)
        {
            return Convert.ToInt32(value);
        }

        /// <summary>A 32-bit field as the controller holds it.</summary>
        internal static uint ControllerSizedValue(this uint value)
        {
            return value;
        }

        /// <summary>The value with its bytes reversed (controller order to network order).</summary>
        internal static uint BigEnd(this uint value)
        {
            return (value >> 24) | ((value >> 8) & 0x0000FF00u) | ((value << 8) & 0x00FF0000u) | (value << 24);
        }
    }
}
