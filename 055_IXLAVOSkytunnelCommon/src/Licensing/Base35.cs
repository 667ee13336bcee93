/*
 * Converts byte arrays to and from base-35 text using the alphabet in CHARS. The bytes are treated
 * as one large unsigned big-endian number. Encode takes off remainders until the value reaches
 * zero. Decode uppercases the text, drops any character outside the alphabet, and then rebuilds
 * the number digit by digit.
 */
using System.Text;
using Org.BouncyCastle.Math;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    public class Base35
    {
        /// <summary>
        /// Holds 1–9 followed by A–Z, which is 35 characters, so '1' is the zero digit and 'Z' is
        /// 34. Its Length sets the radix for both directions.
        /// </summary>
        public const string CHARS = "123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        public Base35()
        {
        }

        public static string Encode(byte[] data)
        {
            // Sign 1 reads the bytes as a non-negative magnitude, so an empty or all-zero array
            // never enters the loop and encodes to an empty string.
            BigInteger value = new BigInteger(1, data);
            BigInteger encoding = BigInteger.ValueOf(CHARS.Length);
            StringBuilder sb = new StringBuilder();
            while (value.CompareTo(BigInteger.Zero) > 0)
            {
                BigInteger remainder = value.Mod(encoding);
                char ch = CHARS[remainder.IntValue];
                value = value.Subtract(remainder);
                value = value.Divide(encoding);
                // Digits come out least significant first, so each one goes to the front. For
                // example, 36 gives remainder 1 ('2'), then 1 again ('2'), which produces "22".
                sb.Insert(0, ch);
            }

            return sb.ToString();
        }

        public static byte[] Decode(string strData)
        {
            strData = StripInvalid(strData.ToUpper());

            var encoding = BigInteger.ValueOf(CHARS.Length);
            BigInteger value = BigInteger.Zero;
            for (int i = 0; i < strData.Length; i++)
            {
                // StripInvalid has already removed unknown characters, so IndexOf is never
                // negative here.
                int decodedChar = CHARS.IndexOf(strData[i]);
                value = value.Multiply(encoding);
                value = value.Add(BigInteger.ValueOf(decodedChar));
            }

            // Leading zero bytes are not returned, so the array can be shorter than the one that
            // was encoded. KeyFormatter pads it back to 16 bytes.
            return value.ToByteArrayUnsigned();
        }

        private static string StripInvalid(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if (CHARS.IndexOf(c) >= 0)
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }
    }
}
