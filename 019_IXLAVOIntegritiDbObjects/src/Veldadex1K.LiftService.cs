// Members the VELDADEX 1K lift service (020: VeldadexElevatorService2, AccessProfileSync, AccessProfileSync.Persons,
// LiftConfigurationSync, CardBadgeHandler, Veldadex1KCertificateClient, VeldadexAccessLogPoller) reads.
using System.ComponentModel;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    public partial class Veldadex1KElevatorIntegrationServiceSettings
    {
        [IRCategory("Connection Settings"), IRDisplayName("VELDADEX 1000 Host")]
        public string Host { get; set; }

        [IRCategory("Connection Settings"), IRDisplayName("VELDADEX 1000 Port")]
        [DefaultValue(443)]
        public int Port { get; set; } = 443;

        [IRCategory("Connection Settings"), IRDisplayName("VELDADEX 1000 API Root")]
        public string Veldadex1KApiRoot { get; set; }

        /// <summary>Seconds a request to the VELDADEX 1000 system may take.</summary>
        [IRCategory("Connection Settings"), IRDisplayName("Communication Timeout (seconds)")]
        [DefaultValue(30)]
        public int CommTimeout { get; set; } = 30;

        [IRCategory("Connection Settings"), IRDisplayName("Ignore Certificate Validation")]
        public bool IgnoreCertificateValidation { get; set; }

        /// <summary>The controller property that holds the lift controller's id in the lift system.</summary>
        [IRCategory("Connection Settings"), IRDisplayName("Controller Id Metadata Key")]
        public string ControllerIdArbitraryMetadataKey { get; set; }

        /// <summary>The controller property that holds the lift controller's source id.</summary>
        [IRCategory("Connection Settings"), IRDisplayName("Source Id Metadata Key")]
        public string SourceIdArbitraryMetadataKey { get; set; }

        [IRCategory("User Sync Configuration"), IRDisplayName("Send Mobile Id Credential")]
        public bool SendMobileIdCredential { get; set; }

        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Person First Name")]
        public string FirstNameField { get; set; }

        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Person Last Name")]
        public string LastNameField { get; set; }

        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Person Override Floors")]
        public string OverrideFloorsField { get; set; }

        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Card XSLT")]
        public string CardXsltField { get; set; }


        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Lift Sort Order")]
        public string LiftSortOrderField { get; set; }

        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Areas")]
        public string AreasCustomField { get; set; }



        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Access Right Door Lock Restrictions")]
        public string DoorLockRestrictionsProperty { get; set; }

        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Access Right Override Restrictions")]
        public string OverrideRestrictionsProperty { get; set; }

        [IRCategory("VELDADEX Custom Fields"), IRDisplayName("VELDADEX Access Right Lift Floors")]
        public string LiftFloorsProperty { get; set; }
    }

    public partial class Veldadex1KServiceData
    {
        /// <summary>Set when the service was stopped, so the stored status records it.</summary>
        public bool IsStopped { get; set; }

        /// <summary>When set the next profile sync sends everything again; the sync clears it.</summary>
        public bool ForceFullSync { get; set; }
    }
}

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    public partial class Veldadex1KCertificateDetails
    {
        public string CertificateName { get; set; }
        public string CACertificateIssuer { get; set; }
    }

    public partial class Veldadex1KGenerateCertificateRequest
    {
        public string ServerIdentityKeyHex { get; set; }
        public string ServerSigningPublicCertificateBase64 { get; set; }
        public string KeyPairCertificateBase64 { get; set; }
        /// <summary>Hex of the first 8 bytes of the SHA-256 of the expected certificate.</summary>
        public string DataForGeneratingCertificate { get; set; }
    }
}

namespace IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations
{
    public partial class VeldadexGroupControllerRelationship
    {
        /// <summary>The lift car whose reader sends virtual card reads to this group.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public LiftCar IntegritiLiftCar { get; set; }

        /// <summary>Order of the group's reader in the controller tree (lowest first).</summary>
        public int m_groupControllerReaderTreeOrder { get; set; }
    }
}

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>A card read made up by the server on a reader (an intelligent reader's lift sub-net).</summary>
    public partial class InvokeVirtualCardReadMessage : InvokeNonProgrammableActionMessage
    {
        public InvokeVirtualCardReadMessage()
        {
            ActionType = NonProgrammableActionTypes.VirtualCardRead;
        }

        public ControllerEntity Entity { get; set; }
        public int ReaderNumber { get; set; }
        public LANModuleBase VeldadexIntelligentReaderModule { get; set; }
        public int VeldadexSubNetID { get; set; }
        public string CardId { get; set; }
        public byte[] CardData { get; set; }
    }
}

namespace IXLAVO.Integriti.DbObjects
{
    public partial class IntelligentReaderModule
    {
        /// <summary>The lift cars on the reader's lift sub-nets 1 to 8.</summary>
        public LiftCar Lift_SubNet_1_Car { get; set; }
        public LiftCar Lift_SubNet_2_Car { get; set; }
        public LiftCar Lift_SubNet_3_Car { get; set; }
        public LiftCar Lift_SubNet_4_Car { get; set; }
        public LiftCar Lift_SubNet_5_Car { get; set; }
        public LiftCar Lift_SubNet_6_Car { get; set; }
        public LiftCar Lift_SubNet_7_Car { get; set; }
        public LiftCar Lift_SubNet_8_Car { get; set; }
    }
}

namespace IXLAVO.Integriti.DbObjects
{
    public partial class User
    {
        /// <summary>The id of the person's phone credential, sent to the lift system as a credential (AccessProfileSync.Persons).</summary>
        public string MobileId { get; set; }
    }
}
