namespace IXLAVO.Integriti.DbObjects
{
    using CardData = IXLAVO.Integriti.CustomCardCodec.SoftwareCodec.CardData;
    using IXLAVO.Util;

    /// <summary>
    /// CardDataCodec implementation for the Secure40 type
    /// </summary>
    public class Secure40CardDataCodec : CardDataCodec
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public Secure40CardDataCodec() { }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <param name="template"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            var generator = new IRSecure40();
            // Card number, site code and schema are combined into one int and then stored as
            // 40-bit card data.
            int panelCardData = generator.create_panel_card_data(
                ToInt32(credential.CardNumber), 
                (int)template.SiteCodeNumber, 
                (byte)format.Sec40Schema);
            var cardData = new CardData(panelCardData, 40);
            credential.CardData = cardData.GetData();
            return true;
        }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <returns></returns>
        public override bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            // The 40-bit data is produced one way only; this codec cannot recover the card number
            // from it.
            return false; // can't convert from 40 bit...
        }
    }
}
