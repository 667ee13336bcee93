/*
 * Converts bytes to and from a 32-character text form, five bits per character, most significant
 * bit first, with no padding emitted. The decoder accepts either letter case and ignores trailing
 * '=' characters.
 */
using System;
using System.Text;

namespace IXLAVO.Util.Encoders
{
    public static class Base32EncoderExtensions
    {
        // Encoder and decoder share this alphabet; existing encoded values (such as sky serials)
        // depend on it.
        const string CRockfordAlphabet = "ABCDEFGHJKMNPQRSTVWXYZ0123456789";

        public static string ToBase32String(this byte[] data)
        {
            int inByte = 0, inBit = 0;
            //calculate result length
            StringBuilder sb = new StringBuilder((data.Length + 7) * 8 / 5);

            while (inByte < data.Length)
            {
                int value = data[inByte];

                int outBits;
                // A group starting past bit 3 spans two bytes: the low bits of this byte are
                // shifted up, and the top bits of the next byte fill the rest (zero past the end).
                // For the single byte 0xFF this gives 31, then 0x07 << 2 = 28, encoded as "96".
                if (inBit > 3)
                {
                    int nextByte;
                    if (inByte + 1 < data.Length)
                        nextByte = data[inByte + 1];
                    else
                        nextByte = 0;

                    outBits = value & (0xFF >> inBit);
                    inBit = (inBit + 5) % 8;
                    outBits <<= inBit;
                    outBits |= nextByte >> (8 - inBit);

                    ++inByte;
                }
                else
                {
                    // The group fits inside the current byte; shifting right by 3 - inBit and
                    // masking picks the five bits starting inBit bits from the top.
                    outBits = (value >> (8 - (inBit + 5))) & 0x1F;
                    inBit = (inBit + 5) % 8;

                    //in case we are at a gap
                    if (inBit == 0)
                        ++inByte;
                }

                sb.Append(CRockfordAlphabet[outBits]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Null or empty input throws. The result has floor(length * 5 / 8) bytes, so spare bits of
        /// the last character are dropped; "96" decodes back to the single byte 0xFF.
        /// </summary>
        public static byte[] FromBase32String(this string input)
        {
            if (String.IsNullOrEmpty(input))
                throw new ArgumentNullException("input");

            //remove padding characters from the end
            input = input.TrimEnd('=');

            //this is the maximum possible length, the actual length is most likely shorter (caused by  padding)
            int byteCount = input.Length * 5 / 8;
            byte[] returnArray = new Byte[byteCount];

            byte curByte = 0, bitsRemaining = 8;
            int mask = 0, arrayIndex = 0;

            foreach (char chr in input)
            {
                int cIdx = Base32CharToValue(chr);

                // bitsRemaining counts the free low bits in curByte. A character that does not fit
                // is split: its high bits complete the byte and its low bits start the next one.
                if (bitsRemaining > 5)
                {
                    mask = cIdx << (bitsRemaining - 5);
                    curByte = (byte) (curByte | mask);
                    bitsRemaining -= 5;
                }
                else
                {
                    mask = cIdx >> (5 - bitsRemaining);
                    curByte = (byte) (curByte | mask);
                    returnArray[arrayIndex++] = curByte;
                    curByte = (byte) (cIdx << (3 + bitsRemaining));
                    bitsRemaining += 3;
                }
            }

            //if we didn't end with a full byte
            if (arrayIndex != byteCount)
            {
                returnArray[arrayIndex] = curByte;
            }

            return returnArray;
        }

        static int Base32CharToValue(char x)
        {
            //the encoder's alphabet, upper or lower case
            int charValue = CRockfordAlphabet.IndexOf(char.ToUpperInvariant(x));
            // Characters outside the alphabet, including '=' anywhere but at the end, throw
            // ArgumentException.
            if (charValue >= 0)
            {
                return charValue;
            }

            throw new ArgumentException("input is not a valid Base32 character", "x");
        }
    }
}
