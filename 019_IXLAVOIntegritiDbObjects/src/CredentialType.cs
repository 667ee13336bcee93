/*
 * Lists credential kinds, numbered from Card = 0 to Raw = 5 by declaration order.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CredentialType
    {
        [IRDescription("Card")] Card,
        [IRDescription("License Plate")] LPR,
        [IRDescription("Face Biometric")] Face,
        [IRDescription("Hand Biometric")] Hand,
        [IRDescription("Eye Biometric")] Eye,
        /// <summary>
        /// Raw alone carries no IRDescription label.
        /// </summary>
        Raw,
    }
}
