using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines all of the permission abilities in the system
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum PermissionAbilities : byte
    {
        /// <summary>
        /// No ability
        /// </summary>
        [IRDescription("")]
        None = 0,
        /// <summary>
        /// Use
        /// </summary>
        [IRDescription("Use Entity")]
        UseEntity = 1,
        /// <summary>
        /// Arm
        /// </summary>
        [IRDescription("Arm")]
        Arm = 2,
        /// <summary>
        /// Disarm
        /// </summary>
        [IRDescription("Disarm")]
        Disarm = 3,
        /// <summary>
        /// Entry
        /// </summary>
        [IRDescription("Entry")]
        Entry = 4,
        /// <summary>
        /// Exit
        /// </summary>
        [IRDescription("Exit")]
        Exit = 5,
        /// <summary>
        /// Two Badge Control
        /// </summary>
        [IRDescription("Two Badge Control")]
        TwoBadgeControl = 6,
        /// <summary>
        /// Grant Access
        /// </summary>
        [IRDescription("Grant Access")]
        GrantAccess = 7,

        // Abilities the server's permission cache checks and grants
        UnlockLock = 8,
        Open = 9,
        View = 10,
        DisarmArm = 11,
        ReadOnly = 12,
        Control = 13,
        IsOff = 14,
        IsOn = 15,
        IsInContingency = 16,
        IsActivated = 17,
        IsDeactivated = 18,
        IsActive = 19
    }
}
