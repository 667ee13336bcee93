/*
 * A flags enum of external credential kinds, one bit each from 1 to 32, so values combine with
 * bitwise OR; All is the OR of all six, 63.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [System.Flags]
    public enum ExternalCredentialType
    {
        /// <summary>
        /// None is 0 with an empty label, the value when no bit is set.
        /// </summary>
        [IRDescription("")] None = 0,
        [IRDescription("Fingerprint")] Fingerprint = 1 << 0, // 1
        [IRDescription("Face")] Face = 1 << 1, // 2
        [IRDescription("Mobile Credential")] Mobile = 1 << 2, // 4
        [IRDescription("External Encoder")] ExternalEncoder = 1 << 3, // 8
        [IRDescription("Hand")] Hand = 1 << 4, // 16
        [IRDescription("Image Credential")] ImageCredential = 1 << 5, // 32
        [IRDescription("All")] All = Fingerprint | Face | Mobile | ExternalEncoder | Hand | ImageCredential,

        // The enrolment forms' names.
        FINGERPRINT = Fingerprint,
        /// <summary>
        /// Image and QRCode both equal ImageCredential (32), so they cannot be told apart once
        /// stored.
        /// </summary>
        Image = ImageCredential,
        QRCode = ImageCredential,
        Biometric_Fingerprint = Fingerprint,
        Biometric_Face = Face,
        Biometric_Hand = Hand,
        // The lock plug-in's (056) names: its mobile keys and its encoder keys.
        MobileV9 = Mobile,
        Encoder = ExternalEncoder
    }
}
