/*
 * Recognises, decodes and formats license keys in two layouts: a 34-character hex form ending in a
 * CRC-8 checksum byte, and a 25-character compact form. ClassifyKey strips separators and decides
 * the layout, and ExtractKeyBytes relies on that to return a 16-byte license number. FormatKey,
 * FormatHexKey and FormatCompactKey go the other way, adding the checksum or zero padding and the
 * dashes that ClearLicenseFormat later removes.
 */
using System.Linq;
using System.Text;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Encoders;

namespace App.Mqtt
{
    public static class LicenseKeys
    {
        /// <summary>
        /// Determine license key type
        /// </summary>
        /// <param name="key">license key</param>
        /// <returns></returns>
        public static ConnectionPriority ClassifyKey(string key)
        {
            try
            {
                // Keeps only letters and digits, so dashes and spaces are ignored; a null key
                // throws here and the catch turns that into Unspecified.
                key = ClearLicenseFormat(key);

                if (key.Length == 0x22)        // v1 and v2 have 34 characters (17*2) after formatting
                {
                    if (key.All(c => HexConverter.IsHexChar(c)))
                    {
                        byte[] license = HexConverter.FromHex(key);

                        // license number is first 16 bytes of 17
                        if (license[0x10] == Crc8.ComputeChecksum(license.Take(16).ToArray()))
                        {
                            return ConnectionPriority.Primary;
                        }
                        else
                        {
                            // Well-formed hex with a mismatched checksum lands here, and
                            // ExtractKeyBytes rejects this case.
                            return ConnectionPriority.Secondary;
                        }
                    }
                }
                else if (key.Length == 25)   // v3 and v4 must be 25 characters
                {
                    // Each character, compared in upper case, must appear in the character set
                    // read from resource string 7981.
                    if (key.All(c => ResourceStrings.GetString(7981).Contains(char.ToUpperInvariant(c))))
                    {
                        return ConnectionPriority.Tertiary;
                    }

                }
            }
            catch
            {
            }

            return ConnectionPriority.Unspecified;
        }

        /// <summary>
        /// Decode key to Int128 for checking payload
        /// </summary>
        /// <param name="key">license key</param>
        /// <returns></returns>
        public static byte[] ExtractKeyBytes(string key)      // Can also throw 
        {
            switch (ClassifyKey(key))
            {
                case ConnectionPriority.Primary:

                    var licenseV1V2 = ClearLicenseFormat(key);
                    return HexConverter.FromHex(licenseV1V2).Take(16).ToArray();

                case ConnectionPriority.Tertiary:

                    // The parsed compact value is left-padded with zero bytes to 16, the same
                    // length the hex path returns.
                    return PadBytesToLength(BinaryTextCodec.Parse(key), 16);
            }

            // Secondary and Unspecified keys both end up here.
            throw new KeyFormatException(TS.Translate("Invalid License key"));
        }

        /// <summary>
        /// Format the license number as type 
        /// </summary>
        /// <param name="type"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string FormatKey(LicenseKeyType type, byte[] value)
        {
            switch (type)
            {
                case LicenseKeyType.Version1:
                case LicenseKeyType.Version2:
                    return FormatHexKey(value);
                case LicenseKeyType.Version3:
                case LicenseKeyType.Version4:
                    return FormatCompactKey(value);
                default:
                    throw new KeyFormatException(TS.Translate("Invalid License key"));
            }
        }

        public static string FormatCompactKey(byte[] id)
        {
            StringBuilder sb = new StringBuilder();

            string key = BinaryTextCodec.Create(id);

            // Left-pads with '0' to 25 characters so short encodings still form five groups; an
            // encoding longer than 25 is kept as is.
            while (key.Length < 25)
                key = "0" + key;

            for (int i = 0; i < key.Length; i++)
            {
                // A dash before every fifth character gives XXXXX-XXXXX-XXXXX-XXXXX-XXXXX for 25
                // characters.
                if (i != 0 && i % 5 == 0)
                {
                    sb.Append('-');
                }

                sb.Append(key[i]);
            }
            return sb.ToString();
        }


        public static string FormatHexKey(byte[] id)
        {
            StringBuilder sb = new StringBuilder();

            string key = HexConverter.ToHex(id);
            // For a 16-byte id this yields 34 characters whose last byte matches the CRC-8 of the
            // first 16, which ClassifyKey reports as Primary.
            key += HexConverter.ToHex(new[] { Crc8.ComputeChecksum(id) });

            for (int i = 0; i < key.Length; i++)
            {
                // Dashes every four characters, so 34 characters become eight groups of four and a
                // final group of two.
                if (i != 0 && i % 4 == 0)
                {
                    sb.Append('-');
                }

                sb.Append(key[i]);
            }

            return sb.ToString();
        }

        private static string ClearLicenseFormat(string key)
        {
            StringBuilder sb = new StringBuilder();


            foreach (var c in key)
            {
                if (char.IsDigit(c) || char.IsLetter(c))
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Pad array to specific length 
        /// </summary>
        /// <param name="input"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static byte[] PadBytesToLength(byte[] input, int length)
        {
            if (input.Length == length)
            {
                // An input of the requested length is returned as the caller's own array, not a
                // copy.
                return input;
            }

            var resuk = new byte[length];
            // Copies to the end so the leading bytes stay zero, for example 14 bytes with length
            // 16 fill positions 2 to 15. Input longer than length gives a negative destination
            // index, and Array.Copy throws.
            System.Array.Copy(input, 0, resuk, length - input.Length, input.Length);
            return resuk;
        }
    }
}
