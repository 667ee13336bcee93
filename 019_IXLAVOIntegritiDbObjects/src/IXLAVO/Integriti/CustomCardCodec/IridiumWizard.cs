/*
 * Packs a site code and card number into a bit string of '0'/'1' characters, adds two parity bits
 * and stores the result as bytes on the credential; decoding reads the same fields back.
 * SoftwareCodec.ToCardData sizes a CardData to the format's bit count, writes fixed fields, sets
 * parity, then serialises with GetData. FromCardData rebuilds a CardData from those bytes and
 * checks the site code before extracting the number. TestCardSnippetWrapper exposes both static
 * methods through the CardDataCodec base class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.CustomCardCodec
{
    public class SoftwareCodec
    {
        #region Properties

        private static string Name
        {
            get { return "ISCS 38Bit"; }
        }

        #endregion

        /// <summary>
        /// Layout by bit index from the left: 0 even parity, 1–4 fixed at 15 (1111), 5–14 the
        /// 10-bit site code, 15–36 the 22-bit card number, 37 odd parity. TotalBits must be at
        /// least 38 or the indexer throws; SetValue throws for a site code above 1023 or a card
        /// number above 4194303.
        /// </summary>
        public static bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            CardData data = new CardData();
            data.Length = format.TotalBits;
            data.SetValue(5, 10, template.SiteCodeNumber);
            data.SetValue(15, 22, ToInt64(credential.CardNumber));
            data.SetValue(1, 4, 15);

            SetParity(data, format.TotalBits);
            
            credential.CardData = data.GetData();
            return true;
        }

        /// <summary>
        /// Bit 0 gets the XOR of offsets 1–16 and 18, giving that group plus bit 0 an even count of
        /// ones; bit 37 gets the inverse XOR of 19–36, giving an odd count. It reads the fields, so
        /// it must run after they are written.
        /// </summary>
        static void SetParity(CardData data, byte totalBits)
        {
            data.SetBit(0, data.EvenParity(new List<byte>() { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 18 }));
            data.SetBit(37, data.OddParity(new List<byte>() { 19, 20, 21, 22, 23, 24, 25, 26, 27, 28, 29, 30, 31, 32, 33, 34, 35, 36 }));
        }

        /// <summary>
        /// GetData right-aligns the bytes, so keeping the last TotalBits bits recovers the string
        /// and drops the length byte. A site code mismatch returns false with CardNumber untouched;
        /// only the site code and number fields are read.
        /// </summary>
        public static bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            CardData data = new CardData(credential.CardData, format.TotalBits);
            if (template.SiteCodeNumber != data.GetValue(5, 10))
            {
                return false;
            }
            credential.CardNumber = data.GetValue(15, 22).ToString("D");

            return true;
        }

        protected static Int32 ToInt32(string cardNumber)
        {
            Int32 value = 0;
            if (Int32.TryParse(cardNumber, out value))
                return value;
            else
                return 0;
        }

        protected static UInt32 ToUInt32(string cardNumber)
        {
            UInt32 value = 0;
            if (UInt32.TryParse(cardNumber, out value))
                return value;
            else
                return 0;
        }

        /// <summary>
        /// Parses as unsigned and casts, so values above Int64.MaxValue come back negative; empty
        /// or non-numeric input gives 0.
        /// </summary>
        protected static Int64 ToInt64(string cardNumber)
        {
            UInt64 value = 0;
            if (UInt64.TryParse(cardNumber, out value))
                return (Int64)value;
            else
                return 0;
        }

        /// <summary>
        /// Index 0 is the most significant bit, and every accessor indexes the string directly, so
        /// offsets must stay below Length.
        /// </summary>
        public class CardData
        {
            public CardData() { }

            public CardData(byte[] data, int length)
            {
                SetData(data, length, false);
            }

            /// <summary>
            /// Splits the int into four bytes, most significant first.
            /// </summary>
            public CardData(int data, int length) : this(new[] { (byte)(data >> 24), (byte)(data >> 16), (byte)(data >> 8), (byte)data }, length)
            {
            }

            private StringBuilder stringBuilder = new StringBuilder();

            /// <summary>
            /// Shrinking cuts bits off the right; growing appends '0' characters.
            /// </summary>
            public int Length
            {
                get { return stringBuilder.Length; }
                set
                {
                    if (stringBuilder.Length > value)
                    {
                        stringBuilder.Length = value;
                    }
                    else
                    {
                        for (int i = stringBuilder.Length; i < value; i++)
                            stringBuilder.Append('0');
                    }
                }
            }

            /// <summary>
            /// True when the listed positions hold an odd number of ones, which is the bit value
            /// that makes the group's total even.
            /// </summary>
            public bool EvenParity(IEnumerable<byte> offsets)
            {
                bool result = false;
                foreach (byte offset in offsets)
                {
                    int index = offset;
                    if (stringBuilder[index] == '1')
                        result = !result;
                }

                return result;
            }

            public bool OddParity(IEnumerable<byte> offsets)
            {
                return !EvenParity(offsets);
            }

            public bool EvenParity(int offset, int count)
            {
                bool result = false;
                int end = offset + count;
                for (int i = offset; i < end; i++)
                {
                    if (stringBuilder[i] == '1')
                        result = !result;
                }

                return result;
            }

            public bool OddParity(int offset, int count)
            {
                return !EvenParity(offset, count);
            }

            public void SetBit(int offset, bool value)
            {
                SetValue(offset, 1, value ? 1 : 0);
            }

            public bool GetBit(int offset)
            {
                return (GetValue(offset, 1) == 1);
            }

            /// <summary>
            /// Writes data right-aligned in the count-bit field and zero-fills the left. Example:
            /// offset 5, count 10, data 5 gives "101", so zeros go to 5–11 and "101" to 12–14. A
            /// negative value renders as 64 bits.
            /// </summary>
            public void SetValue(int offset, int count, Int64 data)
            {
                if (count == 0)
                    return;

                string value = Convert.ToString(data, 2);
                int offsetFromLsb = count - value.Length;
                if (offsetFromLsb < 0)
                    throw new ArgumentOutOfRangeException("data");
                for (int i = 0; i < offsetFromLsb; i++)
                {
                    stringBuilder[offset + i] = '0';
                }
                offset += offsetFromLsb;

                for (int i = 0; i < value.Length; i++)
                {
                    stringBuilder[offset + i] = value[i];
                }

            }

            /// <summary>
            /// Joins the bits at the offsets in the given order and reads them as one binary
            /// number.
            /// </summary>
            public Int64 GetValue(IEnumerable<byte> offsets)
            {
                StringBuilder builder = new StringBuilder();

                foreach (byte offset in offsets)
                    builder.Append(stringBuilder[offset]);

                return Convert.ToInt64(builder.ToString(), 2);
            }

            public Int64 GetValue(int offset, int count)
            {
                if (count == 0)
                    return 0;

                StringBuilder builder = new StringBuilder(count);

                int end = offset + count;
                for (int i = offset; i < end; i++)
                    builder.Append(stringBuilder[i]);

                return Convert.ToInt64(builder.ToString(), 2);
            }

            /// <summary>
            /// Packs from the rightmost character, eight per byte, inserting each byte at the front
            /// so the list is big-endian. For 38 bits: one 6-bit byte, then four full bytes.
            /// </summary>
            private List<byte> getList()
            {
                List<byte> bytes = new List<byte>();
                byte unit = 0;
                for (int i = 0; i < stringBuilder.Length; i++)
                {
                    int invertedIndex = ((stringBuilder.Length - 1) - i);
                    unit = (byte)(unit | (((stringBuilder[invertedIndex] == '1') ? 1 : 0) << (i % 8)));
                    if ((i % 8) == 7)
                    {
                        bytes.Insert(0, unit);
                        unit = 0;
                    }
                }

                // Special case where count is not a interval of 8
                if (stringBuilder.Length % 8 != 0)
                    bytes.Insert(0, unit);

                return bytes;
            }

            /// <summary>
            /// Byte 0 holds the bit count and the packed bytes sit right-aligned at the end; for 38
            /// bits they fill bytes 7–11.
            /// </summary>
            public byte[] GetData()
            {
                List<byte> bytes = getList();
                byte[] data = new byte[12];
                data[0] = (byte)stringBuilder.Length;
                Array.Copy(bytes.ToArray(), 0, data, data.Length - bytes.Count, bytes.Count);
                return data;
            }


            /// <summary>
            /// One length byte followed directly by the packed bytes, with no padding.
            /// </summary>
            public byte[] GetSmartData()
            {
                List<byte> bytes = getList();
                byte[] data = new byte[bytes.Count + 1];

                data[0] = (byte)stringBuilder.Length;
                Array.Copy(bytes.ToArray(), 0, data, 1, bytes.Count);

                return data;
            }

            /// <summary>
            /// Expands each byte most significant bit first, then keeps the first length bits if
            /// dataPrepended, else the last. Substring throws when length exceeds eight times the
            /// byte count.
            /// </summary>
            public void SetData(byte[] data, int length, bool dataPrepended)
            {
                StringBuilder builder = new StringBuilder();
                foreach (byte b in data)
                {
                    for (int i = 0; i < 8; i++)
                    {
                        if ((b & (1 << (7 - i))) != 0)
                            builder.Append('1');
                        else
                            builder.Append('0');
                    }
                }

                if (dataPrepended)
                    stringBuilder.Append(builder.ToString().Substring(0, length));
                else
                    stringBuilder.Append(builder.ToString().Substring(builder.Length - length));

                Length = length;
            }
        }
    }

    /// <summary>
    /// Inherits the base defaults: no site code from raw data, and card data left unchanged.
    /// </summary>
    public class TestCardSnippetWrapper : CardDataCodec
    {
        public TestCardSnippetWrapper()
        {
        }

        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            return Convert.ToBoolean(CustomCardCodec.SoftwareCodec.ToCardData(format, template, credential));
        }

        public override bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            return Convert.ToBoolean(CustomCardCodec.SoftwareCodec.FromCardData(format, template, credential));
        }
    }
}
