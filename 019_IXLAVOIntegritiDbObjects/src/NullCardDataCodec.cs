namespace IXLAVO.Integriti.DbObjects
{
    using System.Collections.Concurrent;

    /// <summary>
    /// CardDataCodec implementation for NullCardCodec
    /// </summary>
    public class NullCardDataCodec : CardDataCodec
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public NullCardDataCodec() { }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <param name="template"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            // This format never produces card data, so callers always see a failed conversion.
            return false;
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
            // No card number can be recovered from data under this format; the call always reports
            // failure.
            return false;
        }
    }
}
