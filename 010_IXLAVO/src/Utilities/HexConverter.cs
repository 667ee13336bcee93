/*
 * Converts between byte arrays, hex text and integers, and cleans or tests strings for hex digits;
 * HexToLong checks its input with IsHexString, pairs digits into bytes with HexToBytes, then packs
 * those bytes big-endian into a long.
 */
using System.Text;
using System.Globalization;
using System;

namespace Utilities;

public static class HexConverter
{
    public enum ByteGrouping
    {
        Width4,
        Width8
    }

    public const string HexDigits = "0123456789ABCDEF";

    // map ASCII (from '0') -> hex value
    private static int[] HexValues = new int[] {
  0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 0, 0, 0,
  0, 10, 11, 12, 13, 14, 15 };

    public static string StripNonHex(string text)
    {
        // remove all except hex digits
        if (text == null)
        {
            return "";
        }
        var builder = new StringBuilder();
        foreach (char ch in text)
        {
            if (char.IsDigit(ch) || ('a' <= ch && ch <= 'f') || ('A' <= ch && ch <= 'F'))
            {
                builder.Append(ch);
            }
        }
        return builder.ToString();
    }

    public static bool IsHexChar(char ch)
    {
        return char.IsDigit(ch) || ('a' <= ch && ch <= 'f') || ('A' <= ch && ch <= 'F');
    }

    public static bool IsHexString(string text)
    {
        foreach (char ch in text)
        {
            if (IsHexChar(ch) == false)
            {
                return false;
            }
        }

        return true;
    }

    public static string BytesToHex(byte[] data)
    {
        char[] chars = new char[data.Length * 2];
        int position = 0;
        foreach (var value in data)
        {
            // The high nibble comes first, so 0x3C becomes "3C".
            chars[position++] = HexDigits[value >> 4];
            chars[position++] = HexDigits[value & 15];
        }
        return new string(chars);
    }

    public static string NormalizeNumber(string value)
    {
        // decimal first
        int number = 0;
        // Decimal is tried first, so "10" stays "10" rather than becoming 16, while "1F" fails as
        // decimal and becomes "31"; text valid in neither form comes back unchanged.
        if (int.TryParse(value, out number))
        {
            return number.ToString();
        }
        // then hexadecimal
        if (int.TryParse(value, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number))
        {
            return number.ToString();
        }

        return value;
    }

    public static string FormatBytes(byte[] data, ByteGrouping grouping)
    {
        int groupSize = 4;

        if (grouping == ByteGrouping.Width8)
        {
            groupSize = 8;
        }

        string s = "";
        for (int i = 0; i < data.Length; i++)
        {
            // A space goes before every groupSize-th byte after the first, so six bytes with
            // Width4 give "00112233 4455".
            if (i != 0 && i % groupSize == 0)
            {
                s += " ";
            }
            s += string.Format(@"{0:X2}", data[i]);
        }

        return s;
    }

    public static string BytesToHex(byte[] data, int offset, int count)
    {
        char[] chars = new char[count * 2];
        int position = 0;
        for (int i = 0; i < count; ++i)
        {
            // Reads data[offset] through data[offset + count - 1].
            var value = data[offset + i];
            chars[position++] = HexDigits[value >> 4];
            chars[position++] = HexDigits[value & 15];
        }
        return new string(chars);
    }

    public static byte[] HexToBytes(string hex)
    {// string -> byte array
        if (hex.Length % 2 != 0)
        {
            // An odd length gets a leading zero, so "ABC" is read as "0ABC", giving bytes 0x0A and
            // 0xBC.
            hex = "0" + hex;
        }

        byte[] bytes = new byte[hex.Length / 2];
        for (int i = 0, j = 0; i < hex.Length; i += 2, j++)
        {
            // Each digit is upper-cased and offset from '0' into HexValues, so '7' maps to index 7
            // and 'A' to index 17, which holds 10.
            bytes[j] = (byte)((HexValues[char.ToUpper(hex[i]) - '0'] << 4) | HexValues[char.ToUpper(hex[i + 1]) - '0']);
        }
        return bytes;
    }

    public static long HexToLong(string hex)
    {
        // The check runs first because HexToBytes indexes HexValues without validating characters.
        if (!IsHexString(hex))
        {
            throw new System.FormatException(string.Format(@"{0} not haxString", hex));
        }

        var bytes = HexToBytes(hex);
        long result = 0;
        for (int i = 0; i < bytes.Length; i++)
        {
            // The last byte is least significant, so bytes 0x01, 0x02 give 0x0102 = 258.
            result = result | ((long)bytes[bytes.Length - 1 - i] << (i * 8));
        }
        return result;
    }
}
