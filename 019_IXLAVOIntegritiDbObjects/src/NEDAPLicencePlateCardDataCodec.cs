/*
 * Encodes a licence plate of up to ten characters into a fixed 96-bit card record and decodes it
 * back. ToCardData builds a bit string (a 32-bit fixed prefix, the 4-bit tag 0110, then ten 6-bit
 * character codes) and packs it into 12 bytes. FromCardData reads only the last 8 bytes, checks
 * the tag and maps each 6-bit group back through the reversed table. Both directions rely on the
 * one character table, so its codes must stay unique.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public class NEDAPLicencePlateCardDataCodec : CardDataCodec
    {
        /// <summary>
        /// The decoder table has no entry for this pattern, so such characters come back as '#'
        /// rather than their original value.
        /// </summary>
        private const string cSpaceByte = "111111"; // Bit pattern used for characters that cannot be encoded

        private static Dictionary<char, string> _nedapAsciiEncoderDictionary = new Dictionary<char, string>
        {
            {'0', "010000"},
            {'1', "010001"},
            {'2', "010010"},
            {'3', "010011"},
            {'4', "010100"},
            {'5', "010101"},
            {'6', "010110"},
            {'7', "010111"},
            {'8', "011000"},
            {'9', "011001"},
            {'A', "011010"},
            {'B', "011011"},
            {'C', "011100"},
            {'D', "011101"},
            {'E', "011110"},
            {'F', "011111"},
            {'G', "100000"},
            {'H', "100001"},
            {'I', "100010"},
            {'J', "100011"},
            {'K', "100100"},
            {'L', "100101"},
            {'M', "100110"},
            {'N', "100111"},
            {'O', "101000"},
            {'P', "101001"},
            {'Q', "101010"},
            {'R', "101011"},
            {'S', "101100"},
            {'T', "101101"},
            {'U', "101110"},
            {'V', "101111"},
            {'W', "110000"},
            {'X', "110001"},
            {'Y', "110010"},
            {'Z', "110011"},
            {' ', "000000"}
        };


        /// <summary>
        /// Keyed by the 6-bit code; ToDictionary throws during type initialisation if two
        /// characters share a code, so every pattern in the encoder table must stay unique.
        /// </summary>
        private static Dictionary<string, char> _nedapAsciiDecoderDictionary = _nedapAsciiEncoderDictionary.ToDictionary(kvp => kvp.Value, kvp => kvp.Key);

        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            //null check.
            if (string.IsNullOrEmpty(credential.CardNumber) || credential.CardNumber.Length > 10)
            {
                return false;
            }


            // Left padding fills unused slots with spaces (code 000000), e.g. "AB1" becomes seven
            // spaces then A, B, 1; ToUpper lets lowercase letters match the table.
            string licenseData = credential.CardNumber.ToUpper().PadLeft(10);

            // Add header - byte 0 ++ 0110 ++ A0 - A7 (alphanumeric char)
            string cardNumber = "0110";

            foreach (var c in licenseData)
            {
                if (_nedapAsciiEncoderDictionary.TryGetValue(c, out string replacement))
                {
                    cardNumber += replacement;
                }
                else
                {
                    // Use the filler pattern for characters that cannot be encoded
                    cardNumber += cSpaceByte;
                }
            }

            // Prepend the fixed prefix
            cardNumber = "01000000000000000000000000000000" + cardNumber;

            // The string is 32 + 4 + 60 = 96 bits long, so this yields 12 bytes, each 8-character
            // slice parsed as base 2.
            credential.CardData = Enumerable.Range(0, cardNumber.Length / 8).Select(x => Convert.ToByte(cardNumber.Substring(x * 8, 8), 2)).ToArray();

            return true;
        }

        public override bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            var data = new byte[8];
            // CardData must hold at least 8 bytes; taking the tail skips the 32-bit prefix and
            // keeps the tag plus ten codes.
            Array.Copy(credential.CardData, credential.CardData.Length - data.Length, data, 0, data.Length);

            // Tag is the first four bits of the first byte
            var tag = data[0] & 0xF0;
            // 0x60 is the 0110 tag that ToCardData writes into the top nibble of this byte.
            if (tag != 0x60)
            {
                return false;
            }

            string binaryData = "";

            foreach (var b in data)
            {
                // Get the data as a binary string
                binaryData += ByteToBinaryString(b);
            }

            // Grab each 6bit and convert to ascii char from Nedap weird format.
            var licenseplate = "";

            // Skip the 4 bit header then split each of the 6 bits
            for (int i = 4; i < binaryData.Length; i = i + 6)
            {
                // Offsets 4, 10, ..., 58 give exactly ten 6-bit groups from the 64-bit string.
                char adecoded = this.GetLicencePlateChar(binaryData.Substring(i, 6));

                // Dropping every space removes the left padding but also any space inside the
                // plate, so "AB 1" decodes as "AB1".
                if (adecoded != ' ')
                {
                    licenseplate += adecoded;
                }
            }

            credential.CardNumber = licenseplate;

            return true;
        }

        static string ByteToBinaryString(byte b)
        {
            string binaryString = "";

            for (int i = 0; i < 8; i++)
            {
                // Bits are emitted most significant first, matching the order Convert.ToByte
                // parsed them in during encoding.
                binaryString += ((b & (1 << (7 - i))) > 0) ? "1" : "0";
            }

            return binaryString;
        }

        char GetLicencePlateChar(string sixBitChar)
        {
            // decode a sixBitChar
            if (_nedapAsciiDecoderDictionary.TryGetValue(sixBitChar, out char decoded))
            {
                return decoded;
            }

            // Any unknown pattern, including the 111111 filler, decodes as '#'.
            return '#';
        }
    }
}
