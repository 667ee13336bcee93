/*
 * Converts between bytes and hex text, and checks or cleans hex strings. ToHex and ToHexEx write
 * each byte as two uppercase digits, high nibble first. FromHex reads pairs back through a lookup
 * table, and ToLong builds on FromHex to give a big-endian number.
 * StripLeadingZerosFromHexOrDecimalString turns a name that may be decimal or hex into decimal
 * text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace IXLAVO.Util
{
    public static class HexConverter
    {
        public enum HexFormat
        {
            SpaceSeparatedBlocksof4 = 0,
            SpaceSeparatedBlocksof8 = 1
        }

        public const string HEX_CHARS = "0123456789ABCDEF";

        /// <summary>
        /// FromHex indexes this table with an upper-cased character minus '0' (0x30).
        /// </summary>
        private static int[] offsets = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 0, 0, 0, 0, 10, 11, 12, 13, 14, 15 };

        public static string StripNonHexChars(string value)
        {
            // Null gives an empty string, and separators such as ':' or spaces are dropped, e.g.
            // "12:ab" becomes "12ab".
            if (value == null)
            {
                return "";
            }

            StringBuilder builder = new StringBuilder();
            foreach (char c in value)
            {
                if (Char.IsDigit(c) || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))
                {
                    builder.Append(c);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// returns true for single hex characters 0-9, A-F, a-f only
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsHexChar(char c)
        {
            if (Char.IsDigit(c) || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F'))
                return true;
            return false;
        }


        public static bool IsHexString(string value)
        {
            // An empty string has no characters that can fail, so it counts as hex.
            foreach (char c in value)
            {
                if (!IsHexChar(c)) return false;
            }
            return true;
        }

        // converts 42 13 to "4213"
        public static string ToHex(byte[] data)
        {
            char[] chars = new char[data.Length * 2];
            int i = 0;

            foreach (byte c in data)
            {
                // c >> 4 picks the high nibble and c & 0x0F the low one, e.g. 0x42 gives '4' then
                // '2'.
                chars[i++] = HEX_CHARS[c >> 4];
                chars[i++] = HEX_CHARS[c & 0x0F];
            }
            return new string(chars);
        }

        /// <summary>
        /// converts "00A0" or "160" to string "160"
        /// </summary>
        /// <param name="alarmEventName"></param>
        /// <returns></returns>
        public static string StripLeadingZerosFromHexOrDecimalString(string alarmEventName)
        {
            int value;
            // Decimal is tried first, so "0160" gives "160", and a string of only decimal digits
            // such as "0100" is never read as hex. "00A0" fails here and the hex parse then gives
            // "160". Text that is neither comes back unchanged.
            if (Int32.TryParse(alarmEventName, out value))
            {
                return value.ToString();
            }

            if (Int32.TryParse(alarmEventName, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return value.ToString();
            }

            return alarmEventName;

        }


        public static string ToHexEx(byte[] data, HexFormat fmt)
        {
            int spaceCharBoundry = 4;
            if (fmt == HexFormat.SpaceSeparatedBlocksof8)
                spaceCharBoundry = 8;
            string st = "";
            for (int i = 0; i < data.Length; i++)
            {
                // The boundary counts bytes, not characters: six bytes in blocks of 4 give
                // "00112233 4455".
                if ((i != 0) && ((i % spaceCharBoundry) == 0))
                {
                    st = st + " "; //PUT SPACE
                }
                st = st + string.Format("{0:X02}", data[i]);
            }
            return st;
        }

        /// <summary>
        /// converts 42, 13 to string "4213"
        /// </summary>
        /// <param name="data"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string ToHex(byte[] data, int offset, int length)
        {
            // Reads length bytes starting at offset; the caller must keep offset + length within
            // data.
            char[] chars = new char[length * 2];
            int i = 0;

            for (int j = 0; j < length; j++)
            {
                byte c = data[offset + j];
                chars[i++] = HEX_CHARS[c >> 4];
                chars[i++] = HEX_CHARS[c & 0x0F];
            }
            return new string(chars);
        }

        /// <summary>
        /// converts "4213" to  0x42, 0x13
        /// </summary>
        /// <param name="strHexData"></param>
        /// <returns></returns>
        public static byte[] FromHex(string strHexData)
        {
            // An odd count gets a leading zero, so "ABC" becomes "0ABC" and yields 0x0A, 0xBC.
            if ((strHexData.Length % 2) != 0)
                strHexData = "0" + strHexData;
            byte[] bits = new byte[(strHexData.Length) / 2];
            int j = 0;
            for (int i = 0; i < strHexData.Length; i += 2, j++)
            {
                // The first character of each pair becomes the high nibble and the second the low
                // one.
                bits[j] = (byte)((offsets[char.ToUpper(strHexData[i]) - 0x0030] << 4) | offsets[char.ToUpper(strHexData[i + 1]) - 0x0030]);
            }
            return bits;
        }

        /// <summary>
        /// Converts "01FF"  to 0x01FF;  
        /// </summary>
        /// <param name="hexData"></param>
        /// <returns></returns>
        public static long ToLong(string hexData)
        {
            if (!IsHexString(hexData))
            {
                throw new System.FormatException(String.Format("The hex data '{0}' contained non-hex characters or was an odd number of characters", hexData));
            }
            byte[] bits = FromHex(hexData);
            long result = 0;
            for (int index = 0; index < bits.Length; index++)
            {
                // The last byte is least significant. "01FF" gives bytes 0x01, 0xFF: index 0
                // places 0xFF at shift 0, index 1 places 0x01 at shift 8, and the result is 0x1FF.
                result |= (long)bits[bits.Length - 1 - index] << index * 8;
            }
            return result;
        }


    }
}
