/*
 * Holds the stored settings for a card template: its card format, credential type, site code,
 * default photo ID design, cloud credential pool id and selection priority. The site code is kept
 * once as a decimal column and also exposed as a hex string that reads and writes the same value.
 * Equality and hashing depend only on the ID. ManufactureCardFromRawData gives raw bytes to the
 * format's codec, which fills in a new Card using this template and its format.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [EntityDisplayName("Card Template", "Card Templates")]
    [TypeId(DbObjects.EntityType.CardTemplate)]
    public class CardTemplate : GlobalEntity
    {
        public CardTemplate()
        {

        }

        /// <summary>
        /// Sets only Number, so the other properties keep their defaults, such as a Priority of
        /// 100.
        /// </summary>
        public CardTemplate(int number)
        {
            this.Number = number;
        }

        #region Overrides

        protected override EntityType EntityType
        {
            get { return EntityType.CardTemplate; }
        }

        public override int MaxAddressSize
        {
            get
            {
                return 255;
            }
        }

        #endregion

        [IRDisplayName("Card Format")]
        [IRCategory("Configuration")]
        [DelayLoad(false)]
        [IRDescription("Select the Card Format for this Template.")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [ManyToOne(ColumnName= "CardFormat_ID")]
        public CardFormat Format { get; set; }

        [IRDisplayName("Credential Type")]
        [IRDescription("Select the Credential type for this Template")]
        [Column()]
        [IRCategory("Configuration")]
        public CredentialType CredType { get; set; }


        [IRCategory("Configuration")]
        [IRDisplayName("Site Code (dec)")]
        [Column( ColumnName = "SiteCode" )]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("The Site Code value specified as a decimal number.\r\nNote: The Hex value will be automatically updated when this field is changed")]
        public long SiteCodeNumber { get; set; }

        [IRCategory("Configuration")]
        [IRDisplayName("Site Code (hex)")]
        [IRDescription("The Site Code value specified as a hex number.\r\nNote: The Decimal value will be automatically updated when this field is changed")]
        public string SiteCodeNumberHex
        {
            get
            {
                // Gives uppercase hex with no prefix or padding, so a site code of 255 shows as
                // "FF" and 10 shows as "A".
                return string.Format("{0:X}", this.SiteCodeNumber);
            }
            set
            {
                // Writing the hex form stores the decimal column, so both site code properties
                // always show the same value.
                var longValue = HexConverter.ToLong(value);
                this.SiteCodeNumber = longValue;
            }
        }



        [IRDisplayName("Photo ID Design")]
        [ManyToOne(ColumnName = "PhotoIDDesign_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        [IRCategory("Configuration")]
        [IRDescription("When printing a card with this Card Template, this Photo ID Design will be used by default.")]
        public PhotoIDDesign AssociatedDesign { get; set; }


        [Column]
        public string AssociatedCloudCredentialPoolId { get; set; }

        [IRDisplayName("Credential Priority")]
        [Column()]
        [IRDescription("When certain features select a credential from a collection (ie. a User's Cards), the credential with a Card Template with the lowest preference value will be chosen by default")]
        [IRCategory("Integration")]
        public uint Priority{ get; set; } = 100;


        public override bool Equals(object obj)
        {
            var other = obj as CardTemplate;
            if (other == null)
                return false;

            // Two templates with the same ID count as equal even if their other fields differ, and
            // GetHashCode matches this.
            return this.ID.Equals(other.ID);
        }

        public override int GetHashCode()
        {
            return this.ID.GetHashCode();
        }

        public override string ToString()
        {
            // An empty Name falls back to the Address.
            if (this.Name.Length > 0)
                return this.Name;

            return this.Address;
        }

        #region CardManufacturing

        public Card ManufactureCardFromRawData(byte[] rawData)
        {
            // Without a format there is no codec to decode with, so no card is produced.
            if (this.Format == null)
                return null;

            var aCard = new Card();
            // The card gets this template and the raw bytes before decoding, so the codec can read
            // both from it.
            aCard.CardType = this;
            aCard.CardData = rawData;

            // If the codec reports failure, the partly filled card is discarded and null is
            // returned.
            if (this.Format.Codec.FromCardData(this.Format, this, aCard))
            {
                return aCard;
            }


            return null;
        }

        #endregion

    }
}
