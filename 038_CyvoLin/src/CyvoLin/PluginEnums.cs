/*
 * Declares plugin enums: credential holder actions with implicit values 0 to 2, and portal
 * environments whose explicit values carry descriptions for the type converter.
 */
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace CyvoLin
{
    public enum CredentialHoldersActionType
    {
        Validate,
        RevokeCredentials,
        DeleteHolders
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum PortalEnvironment
    {
        /// <summary>
        /// Release is 0, so an unset PortalEnvironment defaults to Release.
        /// </summary>
        [IRDescription("Default")] Release = 0,
        [IRDescription("Trunk Server")] Trunk = 1,
        [IRDescription("Alpha Server")] Alpha = 2,
        [IRDescription("Release Candidate Server")] RC = 3,
        [IRDescription("Custom")] Custom = 4
    }
}
