using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the possible states of a <see cref="LiftFloor"/>
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum LiftFloorStates
    {
        /// <summary>
        /// Unknown State
        /// </summary>
        [IRDescription("(None)")]
        Unknown = 0,
        /// <summary>
        /// Secured Normal
        /// </summary>
        [IRDescription("Secured (Timed)")]
        Secured = 1,
        /// <summary>
        /// Un-Secured Normal
        /// </summary>
        [IRDescription("Un-Secured (Timed)")]
        Desecured = 2,
        /// <summary>
        /// Secured Forced
        /// </summary>
        [IRDescription("Secured (Forced)")]
        SecuredForced = 3,
        /// <summary>
        /// Un-Secured Forced
        /// </summary>
        [IRDescription("Un-Secured (Forced)")]
        DesecuredForced = 4,
        /// <summary>
        /// Secured Unexpected
        /// </summary>
        [IRDescription("Secured (Unexpected)")]
        SecuredUnexpected = 5,
        /// <summary>
        /// Un-Secured Unexpected
        /// </summary>
        [IRDescription("Un-Secured (Unexpected)")]
        DesecuredUnexpected = 6,

        // The lift view's name for Desecured.
        Unsecured = Desecured,

        // the controller server's (015) lift status: a free floor is desecured, one without free access secured
        Free = Desecured,
        NoAccess = Secured
    }
}
