namespace IXLAVO.Integriti.DbObjects.Integrations
{
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;

    /// <summary>
    /// Used to define if certain credential types must be biometrically verified.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum VerifyBiometricCredentialMode
    {
        [IRDescription("Inherit From Parent")]
        InheritFromParent,

        [IRDescription("Verification Required")]
        VerificationRequired,

        [IRDescription("Verification Optional")]
        VerificationOptional
    }
}
