namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using IXLAVO.Util;

    /// <summary>
    /// CardDataCodec implementation for DirectEntryCodec
    /// </summary>
    public class DirectEntryCardDataCodec : CardDataCodec
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public DirectEntryCardDataCodec() { }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <param name="template"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            var cardNumber = HexConverter.StripNonHexChars(credential.CardNumber ?? "");
            var bitsPrefix = format?.TotalBits ?? 0;
            if (bitsPrefix > 0 && !String.IsNullOrWhiteSpace(cardNumber) && 
                cardNumber.Length <= 22)
            {
                // Result is always 24 hex characters: a two-digit bit count, then the number
                // left-padded with zeros to 22 digits. For example, 26 bits and card number "1A2B"
                // give "1A0000000000000000001A2B".
                credential.CardDataHex = String.Format("{0:X2}{1}{2}", 
                    bitsPrefix, new string('0', 22 - cardNumber.Length), cardNumber);
            }
            else
            {
                // With no bit count, an empty number or more than 22 hex digits, the stripped
                // number is stored without a prefix.
                credential.CardDataHex = cardNumber;
            }
            return true;
        }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <param name="template"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public override bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            var bitsPrefix = format?.TotalBits ?? 0;
            var cardData = credential.CardDataHex;
            // Only 24-character data whose first byte matches the format's bit count is treated as
            // prefixed. Anything else falls back to the raw hex.
            if (bitsPrefix > 0 && cardData?.Length == 24 && 
                Convert.ToByte(cardData.Substring(0, 2), 16) == bitsPrefix)
            {
                // bit count prefix followed by a zero-padded card number
                credential.CardNumber = cardData.Substring(2).TrimStart('0');
            }
            else
            {
                // stored as is
                credential.CardNumber = credential.CardDataHex;
            }
            return true;
        }
    }
}
