using IXLAVO.Integriti.DbObjects;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    /// <summary>A fingerprint to scan on a biometric reader, and the quality the scan must reach.</summary>
    public class GenerateFingerprintCredentialParams : GenerateExternalCredentialParams
    {
        public GenerateFingerprintCredentialParams() { ExternalCredentialType = ExternalCredentialType.Fingerprint; }

        public FingerType FingerType { get; set; }
        public int RequiredScanQuality { get; set; }
    }

    /// <summary>A face (model) to scan on a biometric reader, and the quality the scan must reach.</summary>
    public class GenerateFaceCredentialParams : GenerateExternalCredentialParams
    {
        public GenerateFaceCredentialParams() { ExternalCredentialType = ExternalCredentialType.Face; }

        public FaceModelType FaceModelType { get; set; }
        public int RequiredScanQuality { get; set; }
    }

    /// <summary>A hand to scan on a biometric reader, and the quality the scan must reach.</summary>
    public class GenerateHandCredentialParams : GenerateExternalCredentialParams
    {
        public GenerateHandCredentialParams() { ExternalCredentialType = ExternalCredentialType.Hand; }

        public HandType HandType { get; set; }
        public int RequiredScanQuality { get; set; }
    }

    /// <summary>
    /// A mobile credential: whether the integration sends the invitation itself, and the keys of
    /// the user's custom fields that hold the e-mail address and the mobile number.
    /// </summary>
    public class GenerateMobileCredentialParams : GenerateExternalCredentialParams
    {
        public GenerateMobileCredentialParams() { ExternalCredentialType = ExternalCredentialType.Mobile; }

        public bool SendInvitation { get; set; }
        public string EmailAddressCustomFieldDefinitionKeyName { get; set; }
        public string MobileNumberCustomFieldDefinitionKeyName { get; set; }

        // The name the lock system plugins read the mobile number field by.
        public string CustomFieldName { get => MobileNumberCustomFieldDefinitionKeyName; set => MobileNumberCustomFieldDefinitionKeyName = value; }
    }

    /// <summary>
    /// An image credential (e.g. a code to print or show): the bit lengths of the site code and
    /// card number fields of the card format it encodes.
    /// </summary>
    public class GenerateImageCredentialParams : GenerateExternalCredentialParams
    {
        public GenerateImageCredentialParams() { ExternalCredentialType = ExternalCredentialType.ImageCredential; }

        public byte? CardNumberLength { get; set; }
        public byte? SiteCodeLength { get; set; }

        // The names the image plugins read the same lengths by.
        public byte? OutputCardNumberBitLength { get => CardNumberLength; set => CardNumberLength = value; }
        public byte? OutputSiteCodeBitLength { get => SiteCodeLength; set => SiteCodeLength = value; }

        /// <summary>The card template the credential is generated from (the sync's generation template).</summary>
        public long CredentialId { get; set; }
        /// <summary>What the credential is for (the generating device's name).</summary>
        public string Reference { get; set; }
        /// <summary>When the credential stops being valid; null for no end.</summary>
        public System.DateTime? ValidUntil { get; set; }
    }

    /// <summary>A card to write on an external encoder.</summary>
    public class GenerateExternalEncoderCredentialParams : GenerateExternalCredentialParams
    {
        public GenerateExternalEncoderCredentialParams() { ExternalCredentialType = ExternalCredentialType.ExternalEncoder; }
    }
}
