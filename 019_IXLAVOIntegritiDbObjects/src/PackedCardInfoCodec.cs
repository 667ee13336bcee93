/*
 * Packs site code, card number and issue number into a fixed SITE_INFO_T record and reads them
 * back, converting between struct and bytes through StructConverter. Encoding takes the values
 * from the format, template and credential; decoding accepts only records whose site matches the
 * template. MangleCardData turns raw reader bits into the same record, and the character-oriented
 * subclass reads the fields as decimal digits packed two per byte instead of as bit fields.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using CardData = IXLAVO.Integriti.CustomCardCodec.SoftwareCodec.CardData;
    using System;
    using IXLAVO.Util;

    /// <summary>
    /// CardDataCodec implementation for PackedCardInfoCodec
    /// </summary>
    public class PackedCardInfoCodec : CardDataCodec
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public PackedCardInfoCodec() { }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <param name="template"></param>
        /// <param name="credential"></param>
        /// <returns></returns>
        public override bool ToCardData(CardFormat format, CardTemplate template, Card credential)
        {
            var siteClass = new SITE_INFO_T();
            siteClass.m_num_bits = format.TotalBits;
            siteClass.m_algorithm = 0;
            siteClass.m_issue = (UInt16)credential.IssueNumber;
            siteClass.m_site_num = (UInt32)template.SiteCodeNumber;
            siteClass.m_card_num = ToUInt32(credential.CardNumber);
            credential.CardData = StructConverter.ToBytes(siteClass);
            return true;
        }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <returns></returns>
        public override bool FromCardData(CardFormat format, CardTemplate template, Card credential)
        {
            var siteInfoTransient = StructConverter.FromBytes<SITE_INFO_T>(credential.CardData, 0);
            // A site mismatch returns false and leaves the credential untouched.
            if (siteInfoTransient.m_site_num != (UInt32)template.SiteCodeNumber)
            {
                return false;
            }
            credential.IssueNumber = (Int16)siteInfoTransient.m_issue;
            credential.CardNumber = siteInfoTransient.m_card_num.ToString("D");
            return true;
        }
        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        public override bool SiteCodeFromRawData(CardFormat format, byte[] cardData, out long siteCode)
        {
            // Reads the site straight from the packed record; no check is made, so it reports
            // success.
            SITE_INFO_T transient = StructConverter.FromBytes<SITE_INFO_T>(cardData, 0);
            siteCode = transient.m_site_num;
            return true;
        }
        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public override byte[] MangleCardData(CardFormat format, byte[] cardData)
        {
            var data = new CardData(cardData, cardData[0]);
            // Offsets and lengths come from the format and are read as bit fields of the raw data;
            // values wider than the struct fields lose their high bits in the casts below.
            long siteCode = data.GetValue(format.SiteCodeOffset, format.SiteCodeLength);
            long cardNum = data.GetValue(format.CardNumberOffset, format.CardNumberLength);
            long issue = data.GetValue(format.IssueNumberOffset, format.IssueNumberLength);
            SITE_INFO_T siteInfo = new SITE_INFO_T() { m_num_bits = cardData[0], m_site_num = (uint)siteCode, m_card_num = (uint)cardNum, m_issue = (ushort)issue };
            return IXLAVO.Util.StructConverter.ToBytes(siteInfo);
        }

        /// <summary>
        /// Field order and sizes define the packed record: 1+1+2+4+4 bytes, each field aligned to
        /// its size, so 12 bytes with no padding.
        /// </summary>
        protected struct SITE_INFO_T
        {
            public Byte m_num_bits;
            public Byte m_algorithm;
            public UInt16 m_issue;
            public UInt32 m_site_num;
            public UInt32 m_card_num;
        }
    }

    /// <summary>
    /// CardDataCodec implementation for CharacterOrientedPackedCardInfo
    /// </summary>
    public class CharacterOrientedPackedCardInfoCodec : PackedCardInfoCodec
    {
        /// <summary>
        /// .ctor
        /// </summary>
        public CharacterOrientedPackedCardInfoCodec() { }

        /// <summary>
        /// See <see cref="CardDataCodec"/>
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public override byte[] MangleCardData(CardFormat format, byte[] cardData)
        {
            // Each byte holds two digits, so the data has Length*2 digit positions, and format
            // offsets count from the last TotalBits of them; e.g. 8 bytes and TotalBits 14 give
            // shift 2, so offset 0 reads digit index 2.
            int shift = (cardData.Length * 2) - format.TotalBits; 
            long siteCode = this.getBCD(cardData, shift + format.SiteCodeOffset, format.SiteCodeLength);
            long cardNum = this.getBCD(cardData, shift + format.CardNumberOffset, format.CardNumberLength);
            long issue = this.getBCD(cardData, shift + format.IssueNumberOffset, format.IssueNumberLength);
            SITE_INFO_T siteInfo = new SITE_INFO_T() { m_num_bits = cardData[0], m_site_num = (uint)siteCode, m_card_num = (uint)cardNum, m_issue = (ushort)issue };
            return IXLAVO.Util.StructConverter.ToBytes(siteInfo);
        }

        /// <summary>
        /// Reads length nibbles from offset, most significant first: even indexes take the high
        /// nibble, odd the low. E.g. bytes 0x12 0x34 with offset 1 and length 2 read 2 then 3,
        /// giving 23. A nibble above 9 still adds its value.
        /// </summary>
        private long getBCD(byte[] cardData, int offset, int length)
        {
            long res = 0;
            for (int i = 0; i < length; ++i)
            {
                res *= 10;
                int bitIndex = offset + i;
                byte desigByte = cardData[bitIndex / 2];
                bool highNibble = (bitIndex) % 2 == 0;
                byte bcd = (byte)((desigByte >> (highNibble ? 4 : 0)) & 0x0f);
                res += bcd;
            }
            return res;
        }
    }
}
