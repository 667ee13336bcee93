/*
 * Reshapes raw direct-entry card bits into a 12-byte buffer whose first byte is 40 and whose last
 * five bytes come from the adjusted data.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using CardData = IXLAVO.Integriti.CustomCardCodec.SoftwareCodec.CardData;
    using System;


    /// <summary>
    /// CardDataCodec implementation for ConceptLegacyDirectEntry
    /// </summary>
    public class ConceptLegacyDirectEntryCardDataCodec : DirectEntryCardDataCodec
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public ConceptLegacyDirectEntryCardDataCodec() { }

        /// <summary>
        /// See <see cref="DirectEntryCardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public override byte[] MangleCardData(CardFormat format, byte[] cardData)
        {
            var res = new byte[12];
            var cardDataClass = new CardData(cardData, cardData[0]);
            // Length, started from the first byte, grows by 41 minus that byte, e.g. 26 adds 15,
            // reaching 41 before bit 0 is cleared.
            var shift = 41 - cardData[0];
            cardDataClass.Length += shift;
            cardDataClass.SetBit(0, false);
            var cardDataBytes = cardDataClass.GetData();
            res[0] = 40;
            Array.Copy(cardDataBytes, 7, res, 7, 5);
            return res;
        }
    }
}
