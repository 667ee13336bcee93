namespace IXLAVO.Integriti.DbObjects
{
    using CardData = IXLAVO.Integriti.CustomCardCodec.SoftwareCodec.CardData;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// CardDataCodec implementation for the Mag_Hash_Codec type
    /// </summary>
    public class MagHashCodec : CardDataCodec
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public MagHashCodec() { }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <param name="template"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            var hash = new char[] { ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ', ' ' };
            // The hash is written into a fixed ten-character buffer; a failed hash leaves the card
            // data untouched.
            if (!PolyCard.CreateHash(credential.CardNumber ?? "", hash))
            {
                return false;
            }
            // The buffer is stored as ASCII bytes, sized by the format's total bits.
            var cardData = new CardData(Encoding.ASCII.GetBytes(hash), format.TotalBits);
            credential.CardData = cardData.GetData();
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
            // The card data holds only a hash of the number, so the number cannot be rebuilt from
            // it.
            return false; // can't convert from hash...
        }
    }
}
