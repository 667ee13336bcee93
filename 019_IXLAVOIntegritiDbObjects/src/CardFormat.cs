/*
 * Describes how an access card's bits are laid out and picks the codec that transforms raw card
 * data for that layout. CardType drives nearly everything. The Codec property switches on it, and
 * for custom software codecs also on SoftwareCodecType and LicensePlateCodecProtocol, to build a
 * fresh codec. MangleCardData hands the card bytes and this format to that codec, and
 * IsPropertyVisible uses the same fields to decide which settings an editor should show. Static
 * type lists group card types into raw, magnetic and site-code families for the helper properties.
 * Because the codec is chosen anew on each read, changes to CardType or the codec settings take
 * effect on the next call.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using PostSharp.Aspects;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the bit format of Access Cards.
    /// </summary>
    [EntityDisplayName("Card Format", "Card Formats")]
    [TypeId(EntityType.CardFormat)]
    [Table]
    public class CardFormat : global::IXLAVO.Integriti.DbObjects.GlobalEntity, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Sets the values for all the <see cref="CardTypes"/>
        /// that <see cref="CardFormat"/> objects should be programmed
        /// in reader hardware as <see cref="WiegandType.RAW"/>
        /// type formats.
        /// </summary>
        public static CardTypes[] RAW_DATA_FORMATS = new CardTypes[]
        {            
            CardTypes.WiegandRaw,
            CardTypes.WiegandC3kRaw,
            CardTypes.MagRaw88,
            CardTypes.MagRaw40,
            CardTypes.SiferDirect,
        };

        /// <summary>
        /// Magnetic-stripe family. Membership makes ReaderCardStyle report MagneticStripe and
        /// IsWiegandCardType return false; every type not listed here counts as Wiegand for those
        /// two helpers.
        /// </summary>
        public static CardTypes[] MAG_CARD_TYPES = new CardTypes[]
        {
            CardTypes.MagSwipeSite,
            CardTypes.MagSwipeHash,
            CardTypes.MagSwipeIRSite,
            CardTypes.MagRaw88,
            CardTypes.MagSwipeSiteBits
        };

        /// <summary>
        /// Types that carry a site code. HasSiteCode checks membership, which in turn gates
        /// HasIssueNumber and the visibility of the offset and length fields. IsPackedCardFormat
        /// uses a narrower set that omits WiegandSitePregenerated and IRSec40.
        /// </summary>
        public static CardTypes[] SITE_CODE_TYPES = new CardTypes[]
        {
            CardTypes.WiegandSiteCode,
            CardTypes.WiegandSitePregenerated,
            CardTypes.MagSwipeSite,
            CardTypes.MagSwipeSiteBits,
            CardTypes.MagSwipeIRSite,
            CardTypes.IRSec40,
            CardTypes.SiferSiteCode
        };

        public CardFormat()
            : base()
        {

        }

        /// <summary>
        /// Creates a format with the given Number; no other property is set here.
        /// </summary>
        public CardFormat(int number)
        {
            Number = number;
        }
        protected override EntityType EntityType
        {
            get
            {
                return EntityType.CardFormat;
            }
        }

        /// <summary>
        /// Fixed at byte.MaxValue, so 255 for every card format.
        /// </summary>
        public override int MaxAddressSize
        {
            get { return byte.MaxValue; }
        }

        /// <summary>
        /// Builds a new codec on every get. It tries an explicit switch on CardType first, then
        /// IsPackedCardFormat for types not named there, and anything left gets NullCardDataCodec.
        /// For example, MagSwipeSite is packed but is caught by the switch and gets the
        /// character-oriented codec, while MagSwipeSiteBits falls through to PackedCardInfoCodec.
        /// </summary>
        public CardDataCodec Codec
        {
            get
            {
                switch (CardType)
                {

                    // Not in IsPackedCardFormat's list, so it needs its own case to get the packed
                    // codec.
                    case CardTypes.WiegandSitePregenerated:
                        return new PackedCardInfoCodec();

                    case CardTypes.IRSec40:
                        return new Secure40CardDataCodec();

                    case CardTypes.WiegandRaw:
                        return new DirectEntryCardDataCodec();

                    case CardTypes.WiegandC3kRaw:
                        return new ConceptLegacyDirectEntryCardDataCodec();

                    case CardTypes.MagSwipeSite:
                        return new CharacterOrientedPackedCardInfoCodec();

                    // These raw types share the direct-entry codec with WiegandRaw; of the
                    // RAW_DATA_FORMATS members, only WiegandC3kRaw gets the legacy variant.
                    case CardTypes.MagRaw40:
                    case CardTypes.MagRaw88:
                    case CardTypes.SiferDirect:
                        return new DirectEntryCardDataCodec();

                    case CardTypes.MagSwipeHash:
                        return new MagHashCodec();

                    case CardTypes.CustomSoftwareCodec:
                        {
                            // Custom software formats branch again on SoftwareCodecType; values
                            // other than CustomEnhancement and LicencePlate leave this block
                            // through the break below.
                            var CodecType = this.SoftwareCodecType;
                            switch (CodecType)
                            {
                                case SoftwareCodecType.CustomEnhancement:
                                    // A linked CustomEnhancement object takes precedence over the
                                    // inline CustomCodecSrc text.
                                    if (SoftwareCodecSrc != null)
                                    {
                                        return new CodeSnippetCardCodec(SoftwareCodecSrc);
                                    }
                                    else
                                    {
                                        // Fallback on CustomCodecSrc when there is no reference to a CustomEnhancement object
                                        return new CodeSnippetCardCodec(CustomCodecSrc ?? "");
                                    }
                                case SoftwareCodecType.LicencePlate:
                                    var protocol = this.LicensePlateCodecProtocol;
                                    switch (protocol)
                                    {
                                        // The default label shares this branch, so any protocol
                                        // value other than NEDAPLPR gets the standard
                                        // licence-plate codec.
                                        case LicensePlateCodecProtocol.IntegritiLPR:
                                        default:
                                            return new LicencePlateCardDataCodec();

                                        case LicensePlateCodecProtocol.NEDAPLPR:
                                            return new NEDAPLicencePlateCardDataCodec();
                                    }
                            }
                        }
                        // Reached only for an unhandled SoftwareCodecType. IsPackedCardFormat is
                        // false for CustomSoftwareCodec, so the result is NullCardDataCodec.
                        break;
                }

                // Catches WiegandSiteCode, MagSwipeIRSite, MagSwipeSiteBits and SiferSiteCode, the
                // packed types that have no case above.
                if (IsPackedCardFormat(CardType))
                {
                    return new PackedCardInfoCodec();
                }

                // Card types that matched no case above and are not packed end up here.
                return new NullCardDataCodec();
            }
        }




        /// <summary>
        /// Type of card data
        /// </summary>
        [IRDisplayName("Card Type")]
        [IRDescription("Select the Card Type to be used in this format.")]
        [Column]
        [IRCategory("Options")]
        [Location]
        public CardTypes CardType { get; set; }

        /// <summary>
        /// Shown only when CardType is WiegandSitePregenerated, as decided in IsPropertyVisible.
        /// </summary>
        [IRDisplayName("Encoding Method")]
        [IRDescription("Select the encoding method used for this format.")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public CardFormatAlgorithms Algorithm { get; set; }

        [IRDisplayName("Wiegand Card Type")]
        [IRDescription("Select the wiegand format for this reader.")]
        [Column]
        [IRCategory("Card Programming")]
        [Location]
        public WiegandType RdrWiegandType { get; set; }

        [IRDisplayName("Reverse Bytes")]
        [IRDescription("Reverse the order of data from the reader (only works for Direct Entry card formats)")]
        [Column]
        [IRCategory("Options")]
        [Location]
        public bool ReverseBytes { get; set; }
        /// <summary>
        /// The total number of bits present in the Card's data.
        /// </summary>
        [IRDisplayName("Total Bits")]        
        [IRDescription("The total number of bits present in the Card's data.")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public byte TotalBits { get; set; }

        /// <summary>
        /// The offset of the Site Code for this format.
        /// </summary>
        [IRDisplayName("Site Code Offset")]        
        [IRDescription("The offset of the Site Code for this format.")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public byte SiteCodeOffset { get; set; }

        /// <summary>
        /// The length of the Site Code used for this format.
        /// </summary>
        [IRDisplayName("Site Code Length")]        
        [IRDescription("The length of the Site Code used for this format.")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public byte SiteCodeLength { get; set; }


        /// <summary>
        /// The offset of the Card Number for this format.
        /// </summary>
        [IRDisplayName("Card Number Offset")]
        [IRDescription("The offset of the Card Number for this format.")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public byte CardNumberOffset { get; set; }

        /// <summary>
        /// The length of the Card Number used for this format.
        /// </summary>
        [IRDisplayName("Card Number Length")]        
        [IRDescription("The length of the Card Number used for this format.")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public byte CardNumberLength { get; set; }

        /// <summary>
        /// The offset of the Issue Number for this format.
        /// </summary>
        [IRDisplayName("Issue Number Offset")]
        [IRDescription("The offset of the Issue Number for this format.")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public byte IssueNumberOffset { get; set; }

        /// <summary>
        /// The length of the Issue Number used for this format.
        /// </summary>
        [IRDisplayName("Issue Number Length")]        
        [IRDescription("The length of the Issue Number used for this format.")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public byte IssueNumberLength { get; set; }

        /// <summary>
        /// Shown only for IRSec40. That card type in turn hides TotalBits and all of the offset and
        /// length fields.
        /// </summary>
        [IRDisplayName("Secure 40 Scheme Type")]
        [Column]
        [IRCategory("Site Code Parameters")]
        [Location]
        public Secure40Schemas Sec40Schema { get; set; }

        /// <summary>
        /// If the length of the card read does not match that of the format, 
        /// then use alternate. If alternate is null, then this is the default 
        /// anyway.
        /// </summary>
        [IRDisplayName("Alternate Card Format")]
        [IRCategory("Card Programming")]
        [ManyToOne(ColumnName = "CardFormat_ID")]
        [IRDescription("If the detected card bit length does not match the 'Total Bits' property of this card format, then the alternate will be used.")]
        [Location]
        public CardFormat AlternateCardFormat { get; set; }

        [IRDisplayName("Direct Entry Ignore Mask")]
        [IRCategory("Card Programming")]
        [Column]
        [Location]
        public string DirectEntryIgnoreMask { get; set; }

        /// <summary>
        /// Read-only and always true. It has no setter and, unlike the other tag-type flags, no
        /// Column attribute.
        /// </summary>
        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: SIFER")]
        [ReadOnly(true)]
        public bool EnableCT_IR_SIFER
        {
            get { return true; }
        }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: SIFER (locked)")]
        [Column]
        [Visibility(VisLevel.Hidden)]
        [Location]
        public bool EnableCT_IR_SIFER_LOCKED { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: SIFER Mobile Access")]
        [Column]
        [Location]
        public bool EnableCT_IR_SIFER_BLUETOOTH { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: ECOLITE")]
        [Column]
        [Location]
        public bool EnableCT_IR_ECOLITE { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: Mifare Desfire EV1/EV2 CSN")]
        [Column]
        [Location]
        public bool EnableCT_mifare_DESFire_EV1 { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: Mifare Classic CSN")]
        [Column]
        [Location]
        public bool EnableCT_mifare_classic { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: Mifare PLUS S CSN")]
        [Column]
        [Location]
        public bool EnableCT_mifare_plus_S { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: Mifare PLUS X CSN")]
        [Column]
        [Location]
        public bool EnableCT_mifare_plus_X { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: Mifare JCOP CSN")]
        [Column]
        [Location]
        public bool EnableCT_mifare_JCOP { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: Mifare Ultralight CSN")]
        [Column]
        [Location]
        public bool EnableCT_mifare_ultra { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: FELICA CSN")]
        [Column]
        [Location]
        public bool EnableCT_felica { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: 15693 CSN")]
        [Column]
        [Location]
        public bool EnableCT_15693 { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: TYPEB CSN")]
        [Column]
        [Location]
        public bool EnableCT_typeB { get; set; }        

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: PicoPass CSN (incl. iClass)")]
        [Column]
        [Location]
        public bool EnableCT_picoPass { get; set; }

        [IRCategory("SIFER Options")]
        [IRDisplayName("Tag-Type: SIFER NFC")]
        [Column]
        [Visibility(VisLevel.Hidden)]
        [Location]
        public bool EnableCT_SiferNfc { get; set; }        

        #region Helper Functions

        /// <summary>
        /// True when CardType appears in SITE_CODE_TYPES. For example, IRSec40 counts as having a
        /// site code even though IsPropertyVisible hides the offset fields for it.
        /// </summary>
        public bool HasSiteCode
        {
            get
            {
                return CardFormat.SITE_CODE_TYPES.Any(siteCodeType => siteCodeType == CardType);
            }
        }
        
        /// <summary>
        /// Negation of MAG_CARD_TYPES membership, so any type not listed there, CustomSoftwareCodec
        /// included, reports true.
        /// </summary>
        public bool IsWiegandCardType
        {
            get
            {
                return !MAG_CARD_TYPES.Contains(CardType);
            }
        }

        /// <summary>
        /// Same classification as IsWiegandCardType, expressed as a reader card style:
        /// MagneticStripe for MAG_CARD_TYPES members and Wiegand otherwise.
        /// </summary>
        public Reader.CardStyle ReaderCardStyle
        {
            get
            {
                if (MAG_CARD_TYPES.Any(magCardType => magCardType == CardType))
                {
                    return Reader.CardStyle.MagneticStripe;
                }

                return Reader.CardStyle.Wiegand;
            }
        }

        /// <summary>
        /// Needs both a site-code type and a nonzero length. WiegandSiteCode with IssueNumberLength
        /// 4 gives true, while WiegandRaw with the same length, or WiegandSiteCode with length 0,
        /// gives false.
        /// </summary>
        public bool HasIssueNumber
        {
            get { return this.HasSiteCode && this.IssueNumberLength > 0; }
        }

        #endregion

        /// <summary>
        /// Static, so callers can classify a type without an instance; Codec uses it for types its
        /// own switch does not name. The list equals SITE_CODE_TYPES without
        /// WiegandSitePregenerated and IRSec40, which Codec handles with explicit cases.
        /// </summary>
        public static bool IsPackedCardFormat(CardTypes CardType)
        {
            switch (CardType)
            {
                case CardTypes.WiegandSiteCode:
                case CardTypes.MagSwipeSite:
                case CardTypes.MagSwipeIRSite:
                case CardTypes.MagSwipeSiteBits:
                case CardTypes.SiferSiteCode:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Codec and IsPropertyVisible consult this only when CardType is CustomSoftwareCodec.
        /// </summary>
        [IRCategory("Card Programming")]
        [DisplayName("Software Codec Type")]
        [Column]
        [Location]
        public SoftwareCodecType SoftwareCodecType { get; set; }

        /// <summary>
        /// Used only when SoftwareCodecType is LicencePlate. NEDAPLPR selects the NEDAP codec and
        /// every other value selects the standard one.
        /// </summary>
        [IRCategory("Card Programming")]
        [DisplayName("License Plate Codec Protocol")]
        [Column]
        [Location]
        public LicensePlateCodecProtocol LicensePlateCodecProtocol { get; set; }

        /// <summary>
        /// Inline codec source, used only when SoftwareCodecSrc is null; a null here is passed on
        /// as an empty string. It is hidden from the editor and given a column length of
        /// int.MaxValue.
        /// </summary>
        [IRCategory("Card Programming")]
        [Column(FieldLength = 2147483647)]
        [IRDisplayName("Custom Codec")]
        [Visibility(VisLevel.Hidden)]
        [MemoTextEdit]
        [Location]
        public string CustomCodecSrc { get; set; }

        /// <summary>
        /// When set, this linked object is passed to CodeSnippetCardCodec in place of
        /// CustomCodecSrc.
        /// </summary>
        [IRCategory("Card Programming")]
        [IRDisplayName("Custom Enhancement Codec")]
        [IRDescription("Only Valid if using a Custome ")]
        [ManyToOne(ColumnName = "CustomEnhancement_ID")]
        [Location]
        public CustomEnhancement SoftwareCodecSrc { get; set; }



        /// <summary>
        /// Set to true in Preconstructor, and visible only for CustomSoftwareCodec with the
        /// LicencePlate type and the IntegritiLPR protocol.
        /// </summary>
        [IRCategory("Card Programming")]
        [IRDisplayName("LPR: Coalesce Ambiguous Characters")]
        [IRDescription("Enable to make LPR more reliable.\n\n"
                     + "Plates are stored and compared converting 1 to I and 0 to O to reduce missed reads.\n"
                     + "Remember to re-generate existing cad data after changing this value.")]
        [Column]
        [Location]
        public bool CoalesceAmbiguousCharacters { get; set; }

        /// <summary>
        /// Also set to true in Preconstructor, and shown under the same IntegritiLPR condition.
        /// </summary>
        [IRCategory("Card Programming")]
        [IRDisplayName("LPR: Ignore Case")]
        [IRDescription("Enable to make LPR more reliable.\n\n"
                     + "Plates are stored and compared in upper case.\n"
                     + "Remember to re-generate existing cad data after changing this value.")]
        [Column]
        [Location]
        public bool IgnoreCase { get; set; }

        /// <summary>
        /// Unlike the two options above, this one is not set in Preconstructor; it is shown under
        /// the same IntegritiLPR condition.
        /// </summary>
        [IRCategory("Card Programming")]
        [IRDisplayName("LPR: Ignore Unknown Plates")]
        [IRDescription("Enable to only badge plates with a matching Card. If a plate is detected with no matching Card, it will not be badged or logged.")]
        [Column]
        [Location]
        public bool IgnoreUnknownPlates { get; set; }

        /// <summary>
        /// Goes through the Codec property, so a new codec is built on each call, and passes this
        /// format along with the bytes.
        /// </summary>
        public byte[] MangleCardData(byte[] cardData)
        {
            return Codec.MangleCardData(this, cardData);
        }

        /// <summary>
        /// Runs the base setup first, then turns both LPR normalisation options on by default.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            CoalesceAmbiguousCharacters = true;
            IgnoreCase = true;
        }

        /// <summary>
        /// Answers per property from CardType and the codec settings; every property not named here
        /// is always visible. For example, with CardType IRSec40, Sec40Schema is visible while
        /// TotalBits and the six offset and length fields are hidden.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(CardFormat.Algorithm):
                    return CardType == CardTypes.WiegandSitePregenerated;

                case nameof(CardFormat.TotalBits):
                    return CardType != CardTypes.IRSec40;

                case nameof(CardFormat.SiteCodeOffset):
                case nameof(CardFormat.SiteCodeLength):
                case nameof(CardFormat.CardNumberOffset):
                case nameof(CardFormat.CardNumberLength):
                case nameof(CardFormat.IssueNumberOffset):
                case nameof(CardFormat.IssueNumberLength):
                    // Needs a site-code type other than IRSec40. For example, WiegandSiteCode
                    // shows these fields, while WiegandRaw and IRSec40 do not.
                    return HasSiteCode && CardType != CardTypes.IRSec40;

                case nameof(CardFormat.Sec40Schema):
                    return CardType == CardTypes.IRSec40;

                case nameof(CardFormat.SoftwareCodecType):
                    return CardType == CardTypes.CustomSoftwareCodec;

                // Shown only for the CustomEnhancement branch, matching the case where Codec reads
                // this reference.
                case nameof(CardFormat.SoftwareCodecSrc):
                    return CardType == CardTypes.CustomSoftwareCodec
                        && this.SoftwareCodecType == SoftwareCodecType.CustomEnhancement;

                case nameof(CardFormat.LicensePlateCodecProtocol):
                    return CardType == CardTypes.CustomSoftwareCodec
                        && this.SoftwareCodecType == SoftwareCodecType.LicencePlate;

                case nameof(CardFormat.CoalesceAmbiguousCharacters):
                case nameof(CardFormat.IgnoreCase):
                case nameof(CardFormat.IgnoreUnknownPlates):
                    // All three conditions must hold, so choosing NEDAPLPR hides these options.
                    return CardType == CardTypes.CustomSoftwareCodec
                        && this.SoftwareCodecType == SoftwareCodecType.LicencePlate
                        && LicensePlateCodecProtocol == LicensePlateCodecProtocol.IntegritiLPR;

                default:
                    return true;
            }
        }
    }
}
