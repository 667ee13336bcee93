/*
 * Holds the settings for one SALTO integration device: server address and port, user key expiry
 * options, card templates for import and encoding, and SAM key sync options, plus runtime-only
 * values marked XmlIgnore. The constructor, which Default also uses, sets port 3005 and byte
 * reversal on; every other setting starts at its type's default. IsPropertyVisible hides settings
 * that their controlling option leaves unused, so an editor using that interface follows the same
 * choices GenerateSAMUpdateRequest acts on. GenerateSAMUpdateRequest turns the SAM key choice into
 * an OP_UPDATE_SAM request element, or null when syncing is off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Linq;
using System.Xml.Serialization;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Util;
using IXLAVO.Util.Collections;

namespace SaltoPlugin
{
    public partial class SaltoGenericDeviceData : ServerConnectionDetailsBase, IDynamicPropertyVisibility
    {
        public SaltoGenericDeviceData()
        {
            // Address starts empty rather than null, so string formatting in ToString never meets
            // a null host.
            Address = "";
            // DefaultValue(3005) on Port only tells designers which value counts as the default
            // and assigns nothing, so the constructor sets the same number to make the two agree.
            Port = 3005;
            ReverseCardSerialNumberBytes = true;
        }

        /// <summary>The settings the description hands out when none are stored.</summary>
        public static SaltoGenericDeviceData Default()
        {
            return new SaltoGenericDeviceData();
        }

        [DisplayName("Address")]
        [Category("General")]
        [Display(GroupName = "General/")]
        [Description("The address of the server running SALTO that the Integration will connect to")]
        public override string Address { get; set; }

        [Category("General")]
        [DefaultValue(3005)]
        [Display(GroupName = "General/")]
        [DisplayName("Port")]
        [Description("The port on which SALTO is configured to listen for SHIP requests. This setting can be found in SALTO in 'General Options', under the 'SHIP' tab. This is 3005 by default.\n\nEnsure that this port is left open on the firewall of the connected server.")]
            public int Port { get; set; }

        [DisplayName("Reverse CSN Bytes")]
        [Category("Entity Syncing")]
        [Display(GroupName = "Entity Syncing/")]
        [Description("If set, the bytes of a given User's Card Serial Number will be reversed when synchronised to the Salto System.")]
        public bool ReverseCardSerialNumberBytes { get; set; }

        [DisplayName("Key Expiry Different From User Expiry")]
        [Category("Entity Syncing")]
        [Display(GroupName = "Entity Syncing/")]
        [Description("If set, Users synchronised to Salto will have a Key expiry that is different from their User expiry. The Key Update period applied to Users can be configured using the 'User Key Expiry Update Period Value' and 'User Key Expiry Update Period Unit' fields.\n\nThis can be overriden on a per User basis using a User's custom fields")]
        public bool UserKeyExpiryDifferentFromUserExpiry { get; set; }

        [DisplayName("Key Expiry Update Period")]
        [Category("Entity Syncing")]
        [Display(GroupName = "Entity Syncing/")]
        [Description("The number of units of the Key Update Period of synchronised Users. Units is determined by 'User Key Expiry Update Period Unit'.\n\nThis setting is only used if 'User Key Expiry Different From User Expiry' is set to true")]
        public int UserKeyExpiryUpdatePeriodValue { get; set; }

        [DisplayName("Key Expiry Update Period Unit")]
        [Category("Entity Syncing")]
        [Display(GroupName = "Entity Syncing/")]
        [Description("The unit of the Key Update Period of Synchronised users.\n\nThis setting is only used if 'User Key Expiry Different From User Expiry' is set to true")]
        public SaltoKeyUpdatePeriodUnit UserKeyExpiryUpdatePeriodUnit { get; set; }

        [DisplayName("Salto Import Card Template")]
        [Category("Entity Import")]
        [Display(GroupName = "Entity Import/")]
        [Description("The Card Template used for Importing Salto Users' credentials\n\nThis field will be populated automatically by calling 'Refresh Device' on this Integrated Device")]
        public SerializedEntityRef<CardTemplate> ImportCardTemplate { get; set; }

        [DisplayName("Import Mobile Users During User Import")]
        [Category("Entity Import")]
        [Display(GroupName = "Entity Import/")]
        [Description("If set, Mobile Users from Salto will be imported when importing Users. Note that the 'Generation Card Template' field will need to be configured in order to import Mobile Users successfully.")]
        public bool ImportMobileUsers { get; set; }

        [DisplayName("Salto Encoder Card Template")]
        [Category("Encoder Credentials")]
        [Display(GroupName = "Encoder Credentials/")]
        [Description("The Card Template used for credentials generated using a Salto External Encoder\n\nThis field will override the 'Generation Card Template' when configured only needs to be configured if Mobile and Encoder Credentials are used on the same site.")]
        public SerializedEntityRef<CardTemplate> EncoderCardTemplate { get; set; }

        /// <summary>
        /// This option decides whether GenerateSAMUpdateRequest builds any request, which key
        /// values it sends, and which SAM fields IsPropertyVisible shows.
        /// </summary>
        [DisplayName("Synchronise SAM Key?")]
        [Category("SAM Key Options")]
        [Display(GroupName = "SAM Key Options/")]
        [Description("Determines if the Integration will attempt to update the connected Salto System's SAM Key when it starts up.\n\n'Synchronise DorteVio SAM Keys' - Synchronises DorteVio's SAM Keys to SALTO.\n'Synchronise Custom SAM Keys' - Use this option to synchronise a client specific set of SAM Keys")]
        public SaltoSAMKeySyncOption SAMKeyOption { get; set; }

        /// <summary>
        /// Used for every option except No, not only the custom one: GenerateSAMUpdateRequest names
        /// the data element after it and, for the non-custom option, looks the sent values up by it
        /// in Sentinels.SaltoKeyTypeNames.
        /// </summary>
        [DisplayName("SAM Key Type")]
        [Category("SAM Key Options")]
        [Display(GroupName = "SAM Key Options/")]
        [Description("Determines the type of Key to be sent to Salto if 'Synchronise Custom Key' is selected in 'Synchronise SAM Key?'\nThis type should match the type of Cards being used with the SALTO system.")]
        public SaltoSAMKeyType SAMKeyType { get; set; }

        /// <summary>
        /// Key strings are entered as space-separated hex pairs; GenerateSAMUpdateRequest strips
        /// the spaces before sending.
        /// </summary>
        [DisplayName("SAM Key A")]
        [Category("SAM Key Options")]
        [PasswordPropertyText(true)]
        [Display(GroupName = "SAM Key Options/")]
        [Description("Key A of the Mifare SAM Key sent to Salto if 'Synchronise Custom Key' is selected in 'Synchronise SAM Key?'\nThis should be the Key provided by SALTO and should be six pairs of two characters.\nEg. '01 23 45 67 89 AB'")]
        public string SAMKeyA { get; set; }

        [DisplayName("SAM Key B")]
        [Category("SAM Key Options")]
        [PasswordPropertyText(true)]
        [Display(GroupName = "SAM Key Options/")]
        [Description("Key B of the Mifare SAM key sent to Salto if 'Synchronise Custom Key' is selected in 'Synchronise SAM Key?'\nThis should be the Key provided by SALTO and should be six pairs of two characters.\nEg. '01 23 45 67 89 AB'")]
        public string SAMKeyB { get; set; }

        [DisplayName("SAM AMK 3DES")]
        [Category("SAM Key Options")]
        [PasswordPropertyText(true)]
        [Display(GroupName = "SAM Key Options/")]
        [Description("DES AMK of the Desfire SAM Data sent to Salto if 'Synchronise Custom Key' is select in 'Synchronise SAM Key?'\nThis should be the Key provided by SALTO and should be 16 pairs of two characters.\nEg. '01 23 45 67 89 AB CD EF 01 23 45 67 89 AB CD EF'")]
        public string SAMDesAmk { get; set; }

        [DisplayName("SAM AMK AES")]
        [Category("SAM Key Options")]
        [PasswordPropertyText(true)]
        [Display(GroupName = "SAM Key Options/")]
        [Description("AES AMK of the Desfire SAM Data sent to Salto if 'Synchronise Custom Key' is select in 'Synchronise SAM Key?'\nThis should be the Key provided by SALTO and should be 16 pairs of two characters.\nEg. '01 23 45 67 89 AB CD EF 01 23 45 67 89 AB CD EF'")]
        public string SAMAesAmk { get; set; }

        public XElement GenerateSAMUpdateRequest()
        {
            // With syncing off there is no request, so callers get null and must check for it.
            if (SAMKeyOption == SaltoSAMKeySyncOption.No)
                return null;

            // The enum member's name becomes the data element's prefix, so Desfire gives a
            // DesfireData element.
            var path = SAMKeyType.ToString();
            // First value: with custom keys, Desfire sends the AES AMK and any other type sends
            // Key A; with any other option it is the type's display name from
            // Sentinels.SaltoKeyTypeNames.
            var valForA = SAMKeyOption == SaltoSAMKeySyncOption.SyncCustomKey ? (SAMKeyType == SaltoSAMKeyType.Desfire ? SAMAesAmk : SAMKeyA) : Sentinels.SaltoKeyTypeNames.GetDisplayName(SAMKeyType);
            // Second value: with custom keys, Desfire sends the DES AMK and any other type sends
            // Key B; with any other option it is the type's code from Sentinels.SaltoKeyTypeNames.
            var valForB = SAMKeyOption == SaltoSAMKeySyncOption.SyncCustomKey ? (SAMKeyType == SaltoSAMKeyType.Desfire ? SAMDesAmk : SAMKeyB) : Sentinels.SaltoKeyTypeNames.GetCode(SAMKeyType);


            // The result is Request holding RequestName OP_UPDATE_SAM and Parameters, whose
            // {type}Data element has two children named KeyA and KeyB for Desfire and Key and Amk
            // otherwise. Spaces are removed from both values, so '01 23 45 67 89 AB' is sent as
            // '0123456789AB'; both chosen strings must be non-null because Replace is called on
            // them.
            return new XElement("Request",
                new XElement("RequestName", "OP_UPDATE_SAM"),
                new XElement("Parameters",
                    new XElement($"{path}Data",
                        new XElement(SAMKeyType == SaltoSAMKeyType.Desfire ? "KeyA" : "Key",
                            valForA.Replace(" ", string.Empty)),
                        new XElement(SAMKeyType == SaltoSAMKeyType.Desfire ? "KeyB" : "Amk",
                            valForB.Replace(" ", string.Empty)
                )
            )));

        }

        #region Non config properties

        /// <summary>
        /// Everything in this region is skipped by XML serialization, so it is filled in at runtime
        /// and not stored with the settings.
        /// </summary>
        [XmlIgnore]
        public List<SaltoController> RelatedControllers { get; set; }
        /// <summary>
        /// Controllers are also kept here as a set of ids, which gives quick membership checks by
        /// number.
        /// </summary>
        [XmlIgnore]
        public HashSet<int> RelatedControllerIDs { get; set; }

        [XmlIgnore]
        public Guid MobileCredentialPoolID { get; set; }
        [XmlIgnore]
        public string CurrentMobileCustomFieldKeyName { get; set; }

        [XmlIgnore]
        public CardTemplate CurrentGenerationCardTemplate { get; set; }

        [XmlIgnore]
        public CardTemplate CachedEncoderTemplate { get; set; }

        /// <summary>The ids of the doors linked to the lock system (read by SaltoDoorListCache).</summary>
        [XmlIgnore]
        public HashSet<long> LocksList { get; set; } = new HashSet<long>();

        /// <summary>
        /// Given a property name, returns whether an editor should show it; any name not listed
        /// falls through to true, so a new property stays visible unless a case is added here.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // The period value and unit matter only when key expiry differs from user expiry,
                // so they are shown only while that flag is set.
                case nameof(UserKeyExpiryUpdatePeriodValue):
                case nameof(UserKeyExpiryUpdatePeriodUnit):
                    return UserKeyExpiryDifferentFromUserExpiry;
                case nameof(SAMKeyType):
                    return SAMKeyOption != SaltoSAMKeySyncOption.No;
                case nameof(SAMKeyA):
                case nameof(SAMKeyB):
                case nameof(SAMDesAmk):
                case nameof(SAMAesAmk):

                    // Key fields appear only for custom keys: Desfire shows the two AMK fields and
                    // any other type shows Key A and Key B; under any other option all four stay
                    // hidden.
                    if (SAMKeyOption == SaltoSAMKeySyncOption.SyncCustomKey)
                    {
                        if (SAMKeyType == SaltoSAMKeyType.Desfire)
                        {
                            return propertyName == nameof(SAMDesAmk) || propertyName == nameof(SAMAesAmk);
                        }

                        return propertyName == nameof(SAMKeyA) || propertyName == nameof(SAMKeyB);
                    }
                    return false;
                // EncoderCardTemplate is hidden whatever the other settings are.
                case nameof(EncoderCardTemplate):
                    return false;
            }

            return true;
        }

        #endregion

        public override string ToString()
        {
            // An unset Address with the default Port gives 'Salto Generic Device Data -- :3005'.
            return $"Salto Generic Device Data -- {Address}:{Port}";
        }
    }
}
