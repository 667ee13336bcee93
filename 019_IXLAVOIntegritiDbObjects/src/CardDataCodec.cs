using System;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// System Administration: Represents an Integriti Card Data Codec
    /// </summary>
    public abstract class CardDataCodec
    {
        #region Methods

        /// <summary>
        /// Encodes the card data in a <see cref="CardTemplate"/> based on the values defined in a <see cref="CardFormat"/>.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="template">The template.</param>
        /// <param name="credential">The credential.</param>
        public abstract bool ToCardData(CardFormat format, CardTemplate template, Card credential);

        /// <summary>
        /// Decodes the card data in a <see cref="CardTemplate"/> based on the values defined in a <see cref="CardFormat"/>.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="template">The template.</param>
        /// <param name="credential">The credential.</param>
        public abstract bool FromCardData(CardFormat format, CardTemplate template, Card credential);

        /// <summary>
        /// Retrieves Site Code from card data configuration.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="cardData">Card Data from the card encoded to the template.</param>
        /// <param name="siteCode">This value is set if the function returns true.</param>
        /// <returns>Returns true if Site Code can be decoded from the Card Data.</returns>
        public virtual bool SiteCodeFromRawData(CardFormat format, byte[] cardData, out Int64 siteCode)
        {
            // By default no site code can be read from raw data; codecs that can must override
            // this.
            siteCode = 0;
            return false;
        }

        /// <summary>
        /// Replaces the raw data for the card with a different representation.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="cardData">The card data.</param>
        /// <returns>The newly manged card data.</returns>
        public virtual byte[] MangleCardData(CardFormat format, byte[] cardData)
        {
            // By default the raw data is returned as is, with no change of representation.
            return cardData;
        }
        #endregion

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
        /// Parses as unsigned, so negative or non-numeric input becomes 0, and values above
        /// Int64.MaxValue wrap negative in the cast.
        /// </summary>
        protected static Int64 ToInt64(string cardNumber)
        {
            UInt64 value = 0;
            if (UInt64.TryParse(cardNumber, out value))
                return (Int64)value;
            else
                return 0;
        }
    }
}
