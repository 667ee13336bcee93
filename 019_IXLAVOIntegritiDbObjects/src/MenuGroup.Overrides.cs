using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{

    /// <summary>
    /// User groups store the permissions for the system.
    /// </summary>
    public partial class MenuGroup : GlobalEntity
    {

        /// <summary>
        /// See GenPassackOverride
        /// </summary>
        [Column]
        [IRDisplayName("Anti-Passback Override")]
        [IRDescription("This User can override an Anti-passback restriction.")]
        [IRCategory("Access Control")]
        public bool GenPassackOverride { get; set; }
        /// <summary>
        /// See GenOverrideDualCredential
        /// </summary>
        [Column]
        [IRDescription("This User can override the need for a second credential when the Door has options such as “Card + PIN” enabled.\nNote: this option does not override the 'Require Card + PIN to Login' option inside terminal programming. ")]
        [IRDisplayName("Dual Credential Override")]
        [IRCategory("Access Control")]
        public bool GenOverrideDualCredential { get; set; }

        /// <summary>
        /// See IgnoreDoorOverride
        /// </summary>
        [Column]
        [IRDescription("This user can lock / unlock overridden doors")]
        [IRDisplayName("Ignore Door Override")]
        [IRCategory("Access Control")]
        public bool IgnoreDoorOverride { get; set; }

        /// <summary>
        /// See DynamicLockerOverride
        /// </summary>
        [Column]
        [IRDescription("Can open a dynamic locker that someone else has allocated (needs permission to the locker also)")]
        [IRDisplayName("Dynamic Locker Override")]
        [IRCategory("Access Control")]
        public bool DynamicLockerOverride { get; set; }

        /// <summary>
        /// See ActionGroup
        /// </summary>
        [ManyToOne(ColumnName = "Action_Groups")]
        [Composition]
        [IRDescription("Named Actions (Predefined Actions) can be grouped together in up to 16 Action Groups.  This is done in the Named Action programming.   This option allows the Action Groups that are allowed for Users with this Menu Group to be defined.   Select which of the 16 Action Groups are allowed.")]
        [IRDisplayName("Action Groups")]
        [IRCategory("Advanced Options")]
        public ActionGroups ActionGroup { get; set; }


        /// <summary>
        /// See RemoteArmArea
        /// </summary>
        [Column]
        [IRDescription("This user has permission to arm areas remotely.")]
        [IRDisplayName("Arm Area")]
        [IRCategory("Remote Access Permissions")]

        public bool RemoteArmArea { get; set; }
        /// <summary>
        /// See RemoteDisArmArea
        /// </summary>
        [Column]
        [IRDescription("This user has permission to disarm areas remotely.")]
        [IRDisplayName("Disarm Area")]
        [IRCategory("Remote Access Permissions")]

        public bool RemoteDisArmArea { get; set; }
        /// <summary>
        /// See RemoteArm24Hour
        /// </summary>
        [Column]
        [IRDescription("This user has permission to arm 24 hour areas remotely.\r\n\r\nEach area has its own 24 hour area. Each 24 hour area contains system inputs. Examples of system inputs are zone tampers, module status or failure reporting.")]
        [IRDisplayName("Arm 24 Hour")]
        [IRCategory("Remote Access Permissions")]
        public bool RemoteArm24Hour { get; set; }
        /// <summary>
        /// See RemoteDisarm24Hour
        /// </summary>
        [Column]
        [IRDescription("This user has permission to disarm 24 hour areas remotely.\r\n\r\nEach area has its own 24 hour area. Each 24 hour area contains system inputs. Examples of system inputs are zone tampers, module status or failure reporting.")]
        [IRDisplayName("Disarm 24 Hour")]
        [IRCategory("Remote Access Permissions")]
        public bool RemoteDisarm24Hour { get; set; }
        /// <summary>
        /// See RemoteIsolate
        /// </summary>
        [Column]
        [IRDescription("This user has permission to isolate inputs remotely.")]
        [IRDisplayName("Isolate")]
        [IRCategory("Remote Access Permissions")]
        public bool RemoteIsolate { get; set; }

        /// <summary>
        /// See AuxControl
        /// </summary>
        [Column]
        [IRDescription("This user has permission to control auxiliaries remotely.")]
        [IRDisplayName("Control Aux")]
        [IRCategory("Remote Access Permissions")]
        public bool AuxControl { get; set; }

    }
}
