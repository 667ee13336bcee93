using System;
using System.Linq;
using System.Text;
using IXLAVO.Util;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    public static class KeyFormatter
    {
        /// <summary>
        /// Returns the <see cref="LicenseKeyFormatType" /> of a supplied license key
        /// </summary>
        /// <param name="key">The License Key</param>
        /// <returns>The Type of the license key</returns>
        public static LicenseKeyFormatType GetKeyFormatType(string key)
        {
            try
            {
                key = StripInvalid(key);
                // 34 hex chars are 16 data bytes plus one CRC-8 byte.
                if (key.Length == 34)
                {
                    //look for panel key
                    if (key.All(c => HexConverter.IsHexChar(c)))
                    {
                        byte[] data = HexConverter.FromHex(key);
                        if (data[16] == Crc8.ComputeChecksum(data.Take(16).ToArray()))
                        {
                            return LicenseKeyFormatType.PanelKey;
                        }

                        return LicenseKeyFormatType.PanelKeyBadChecksum;
                    }
                }
                else if (key.Length == 25)
                {
                    // Length 25 is the padded Base35 form; any case is accepted.
                    if (key.All(c => Base35.CHARS.Contains(Char.ToUpperInvariant(c))))
                    {
                        return LicenseKeyFormatType.SoftwareKey;
                    }
                }
            }
            catch { }

            //no format detected
            return LicenseKeyFormatType.Invalid;
        }

        /// <summary>
        /// Converts the given key into the binary data it represents
        /// </summary>
        /// <param name="key">License Key to convert to binary</param>
        /// <returns>The decoded binary</returns>
        public static byte[] GetKeyData(string key)
        {
            switch (GetKeyFormatType(key))
            {
                case LicenseKeyFormatType.PanelKey:
                    // The trailing checksum byte is dropped.
                    return HexConverter.FromHex(StripInvalid(key)).Take(16).ToArray();
                case LicenseKeyFormatType.SoftwareKey:
                    // Decoding drops leading zeros, so the result is left-padded to 16 bytes.
                    return PadArrayToLength(Base35.Decode(key), 16);
                default:
                    throw new InvalidLicenseException(TS.Translate("Invalid License Key Format. Check that you have entered the license key correctly"));
            }
        }

        /// <summary>
        /// Parses a byte array into a software license key format
        /// </summary>
        /// <param name="data">license key to format</param>
        /// <returns>Given array formatted as a license key</returns>
        public static string FormatSoftwareKeyData(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            string postData = Base35.Encode(data);
            // '1' is Base35 digit zero, so left-padding keeps the value; output is five groups of
            // five.
            while (postData.Length < 25)
            {
                postData = '1' + postData;
            }
            for (int i = 0; i < postData.Length; ++i)
            {
                if (i != 0 && (i % 5) == 0)
                {
                    sb.Append('-');
                }
                sb.Append(postData[i]);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Parses a byte array into a panel license key format
        /// </summary>
        /// <param name="data">license key to format</param>
        /// <returns>Given array formatted as a license key</returns>
        public static string FormatPanelKeyData(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            string postData = HexConverter.ToHex(data);
            // Data hex plus its CRC-8, grouped in fours, e.g. 17 bytes make 34 chars in 9 groups.
            postData += HexConverter.ToHex(new byte[] { Crc8.ComputeChecksum(data) });
            for (int i = 0; i < postData.Length; ++i)
            {
                if (i != 0 && (i % 4) == 0)
                {
                    sb.Append('-');
                }
                sb.Append(postData[i]);
            }

            return sb.ToString();
        }

        private static string StripInvalid(string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if (char.IsDigit(c) || char.IsLetter(c))
                {
                    sb.Append(c);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Left-pads with zeros; src longer than length makes Array.Copy throw, and equal length
        /// returns src itself.
        /// </summary>
        public static byte[] PadArrayToLength(byte[] src, int length)
        {
            if (src.Length == length)
            {
                return src;
            }
            byte[] padded = new byte[length];
            Array.Copy(src, 0, padded, length - src.Length, src.Length);
            return padded;
        }
    }
}
