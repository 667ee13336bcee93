using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Crc32 = IXLAVO.Util.Encoders.Crc32;

namespace IXLAVO.Integriti.DbObjects
{
    public class LicencePlateCardDataCodec : CardDataCodec
    {
        private static readonly Dictionary<string, string> _normaliseDictionary = new Dictionary<string, string>
        {
            {" " , "" },
            {"\t" , "" },
            {"-" , "" },
            {"\r" , "" },
            {"\n" , "" },
            {"\u200B", "" }, // Zero-Width Space
            {"\u200C", "" }, // Zero-Width Non-Joiner
            {"\u200D", "" }, // Zero-Width Joiner
            {"\u200E", "" }, // Left-to-Right Mark
            {"\u200F", "" }, // Right-to-Left Mark
            {"\u202A", "" }, // Left-to-Right Embedding
            {"\u202B", "" }, // Right-to-Left Embedding
            {"\u202C", "" }, // Pop Directional Formatting
            {"\u202D", "" }, // Left-to-Right Override
            {"\u202E", "" }, // Right-to-Left Override
            {"\u202F", "" }  // Narrow No-Break Space
        };

        private static Dictionary<char, Dictionary<string, string>> _translationDictionaries = new Dictionary<char, Dictionary<string, string>>
        {
            {(char)2, new Dictionary<string, string>{ // Arabic
                {"ا", "a"},
                {"أ", "A"},
                {"ئ", "b"},
                {"آ", "B"},
                {"ب", "c"},
                {"د", "d"},
                {"ذ", "D"},
                {"ض", "E"},
                {"ع", "e"},
                {"ف", "f"},
                {"ق", "g"},
                {"غ", "G"},
                {"ه", "h"},
                {"هـ", "H"},
                {"ة", "I"},
                {"ح", "i"},
                {"ج", "j"},
                {"ك", "k"},
                {"خ", "K"},
                {"ل", "l"},
                {"ن", "n"},
                {"ر", "r"},
                {"ث", "R"},
                {"س", "s"},
                {"ش", "S"},
                {"ط", "t"},
                {"ت", "T"},
                {"و", "u"},
                {"ؤ", "U"},
                {"ى", "v"},
                {"ص", "w"},
                {"ظ", "W"},
                {"ی", "y"},
                {"ي", "Y"},
                {"م", "z"},
                {"ز", "Z"},
                {"ء", "'"},
                {"٠", "0"},
                {"١", "1"},
                {"٢", "2"},
                {"٣", "3"},
                {"٤", "4"},
                {"٥", "5"},
                {"٦", "6"},
                {"٧", "7"},
                {"٨", "8"},
                {"٩", "9"}
            }}
        };

        /// <summary>
        /// Reverses each table from ASCII back to Arabic; building it throws at type load if two
        /// Arabic entries share an output value.
        /// </summary>
        private static Dictionary<char, Dictionary<string, string>> _translationReverseDictionaries = _translationDictionaries.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.ToDictionary(pair => pair.Value, pair => pair.Key));

        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            // CardData is TotalBits/8 + 1 bytes; byte 0 holds TotalBits and byte 1 the payload
            // length, so the plate payload gets totalLengthInBytes - 2 bytes. For TotalBits 128
            // that is 17 bytes total and a 15-byte payload.
            int totalLengthInBytes = (format.TotalBits / 8) + 1; // Add 1 for the extended byte indicator
            string licensePlate = credential.CardNumber?.Trim() ?? "";

            // Normalise the values using a dictionary
            foreach (var c in licensePlate)
            {
                // Replace strips every occurrence at once, so later repeats of the same character
                // find nothing further to do; iteration runs over the original string.
                if (_normaliseDictionary.TryGetValue(string.Format("{0}", c), out string replacement))
                {
                    licensePlate = licensePlate.Replace(string.Format("{0}", c), replacement);
                }
            }

            int licPlateByteLength = totalLengthInBytes - 2;

            // Get the UTF8 encoded version first
            byte[] urf8Encoded = Encoding.UTF8.GetBytes(licensePlate ?? "");

            //  First check to see if we just need to encode the UTF8 value.
            if (urf8Encoded.Length > licPlateByteLength)
            {
                // Will need to use an extended UTF8 encoding, or a character specific encoding if the license can be encoded into UTF-8
                urf8Encoded = this.GetExtendedLPCardData(licensePlate, licPlateByteLength);
            }
            else
            {
                // We should just adjust the LP string to appear pretty upon decryption. I mean uppercase all and convert all ambiguous character to a single convention type
                urf8Encoded = Encoding.UTF8.GetBytes(this.NormaliseLicensePlate(licensePlate, licPlateByteLength, format) ?? "");
            }

            credential.CardData = new byte[totalLengthInBytes];
            credential.CardData[0] = format.TotalBits;
            credential.CardData[1] = (byte)urf8Encoded.Length;

            // The payload is right-aligned, so the gap after byte 1 stays zero-filled and
            // FromCardData reads back exactly CardData[1] bytes from the end.
            Array.Copy(urf8Encoded, 0, credential.CardData, totalLengthInBytes - urf8Encoded.Length, urf8Encoded.Length);

            return true;
        }

        private string NormaliseLicensePlate(string licencePlate, int licPlateByteLength, CardFormat cf)
        {
            var bLp = licencePlate ?? "";

            // With IgnoreCase the text is upper-cased so plates differing only in case give the
            // same bytes.
            if (cf.IgnoreCase)
            {
                // Convert to upper case.
                bLp = bLp.ToUpper();
            }

            if (cf.CoalesceAmbiguousCharacters)
            {
                // Replace eye with one 
                bLp = bLp.Replace("I", "1");

                // Replace zeros with the letter O
                bLp = bLp.Replace("0", "O");
            }

            return bLp;
        }

        private byte[] GetExtendedLPCardData(string licencePlate, int licPlateByteLength)
        {
            if (string.IsNullOrWhiteSpace(licencePlate))
            {
                return new byte[0];
            }

            // Get Translation character dictionary if we have one based on the first valid applicable character for translation.
            char? byteHeader = null;

            foreach (var c in licencePlate)
            {
                if (c >= 0x0600 && c <= 0x06FF)
                {
                    byteHeader = (char)2;
                    break;
                }
            }

            // Only text with a character in the Arabic block U+0600 to U+06FF gets a translation
            // table; any other plate too long for plain UTF-8 gets the checksum layout.
            if (!byteHeader.HasValue || !_translationDictionaries.TryGetValue(byteHeader.Value, out Dictionary<string, string> translationDictionary))
            {
                // We are unable to encode the license plate, write a short URF-8 with a CRC32 using a invalid character header
                return this.GetInvalidCharactersLPCardData(licencePlate, licPlateByteLength);
            }

            foreach (var c in licencePlate)
            {
                // if dictionary contains c
                if (translationDictionary.TryGetValue(string.Format("{0}", c), out string replacement))
                {
                    // Each mapped Arabic character becomes a single ASCII byte, so plates that
                    // were too long as Arabic UTF-8 (two bytes per letter) can fit. Unmapped
                    // characters stay as they are.
                    licencePlate = licencePlate.Replace(string.Format("{0}", c), replacement);
                }

                // Catch any control characters.
                if (char.IsControl(c))
                {
                    licencePlate = licencePlate.Replace(string.Format("{0}", c), "");
                }
            }

            // Create a byte array of UTF-8 translated data, use remainder up to licPlateByteLength as character appears out of range
            var urf8Encoded = Encoding.UTF8.GetBytes(licencePlate);
            // One byte of the payload is taken by the header, so the translated UTF-8 must fit in
            // licPlateByteLength - 1.
            if (urf8Encoded.Length > licPlateByteLength - 1)
            {
                // License plate too long, re-calculate and encode as a special Invalid Character Encoded String
                return this.GetInvalidCharactersLPCardData(licencePlate, licPlateByteLength);
            }

            // All OK, copy to new byte array with header
            var buffer = new byte[licPlateByteLength];
            // Header 2 tells FromCardData which reverse table to apply; header 1 marks the
            // checksum layout.
            buffer[0] = (byte)byteHeader.Value;

            Array.Copy(urf8Encoded, 0, buffer, buffer.Length - urf8Encoded.Length, urf8Encoded.Length);

            return buffer;
        }

        private byte[] GetInvalidCharactersLPCardData(string licencePlate, int licPlateByteLength)
        {
            byte[] cardData = new byte[licPlateByteLength];
            var urf8Encoded = Encoding.UTF8.GetBytes(licencePlate);
            // The CRC is formatted as hex and turned back into bytes, giving the checksum bytes in
            // big-endian order, usually four.
            var crc32 = Util.HexConverter.FromHex(Crc32.ComputeChecksum(urf8Encoded).ToString("X2"));

            // Needs room for the header byte plus the checksum; a smaller payload throws.
            if (crc32.Length > cardData.Length - 1)
            {
                throw new Exception("License Plate too long");
            }

            // The checksum fills the end of the buffer, the header takes byte 0, and the bytes in
            // between are taken from the UTF-8 text starting at its second byte.
            Array.Copy(crc32, 0, cardData, cardData.Length - crc32.Length, crc32.Length);

            // Add the special header
            cardData[0] = 1;

            // Copy the data
            for (int i = 1; i < (cardData.Length - crc32.Length); i++)
            {
                cardData[i] = urf8Encoded[i];
            }
            return cardData;
        }

        public override bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            //based on  the second byte, extract the requested amount of data, and then translate it back if it was a special format.
            int licLength = credential.CardData[1];

            // A zero length byte means nothing was stored, so the card number is left unchanged.
            if (licLength == 0)
            {
                // No data found, abort
                return false;
            }

            byte[] binaryOutput = new byte[licLength];
            // Takes the last licLength bytes, matching the right alignment used when writing.
            Array.Copy(credential.CardData, credential.CardData.Length - licLength, binaryOutput, 0, licLength);

            var utf8Decoded = UTF8Encoding.UTF8.GetString(binaryOutput);

            char byteBoundsIndicator = (char)binaryOutput[0];

            // A plate stored as a checksum cannot be turned back into text, so decoding throws
            // instead of returning a wrong plate.
            if (byteBoundsIndicator == (char)1)
            {
                // Failed LP
                throw new Exception("Unable to recover Card Number from Card Data: Original License Plate too long");
            }

            if (_translationReverseDictionaries.TryGetValue(byteBoundsIndicator, out Dictionary<string, string> translationReverseLookups))
            {
                // decode the remainder of the string
                utf8Decoded = utf8Decoded.Remove(0, 1).Trim(new char[] { (char)0x0 }); // strip out the header and the null values

                foreach (var c in utf8Decoded)
                {
                    if (translationReverseLookups.TryGetValue(c.ToString(), out string decoded))
                    {
                        utf8Decoded = utf8Decoded.Replace(c.ToString(), decoded);
                    }
                }
            }

            credential.CardNumber = utf8Decoded;
            return true;
        }
    }
}
