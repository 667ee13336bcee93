using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    public partial class MenuGroup : GlobalEntity
    {
        /// <summary>
        ///     User can turn off 24 hour (tamper)
        /// </summary>
        [IRDescription("User is allowed to turn off the 24-Hour (Tamper) part of an Area.")]
        [Column]
        [IRCategory("Area Control Permissions")]
        [IRDisplayName("24 Hour Off")]
        public bool AreaControlDisarm24Hour { get; set; }

        /// <summary>
        ///     Default terminal to the alarm list
        /// </summary>
        [IRDescription("Terminal display will default to Area List control on User logon.")]
        [Column]
        [IRCategory("Area Control Permissions")]
        [IRDisplayName("Default List")]
        public bool AreaControlDefaultList { get; set; }

        /// <summary>
        ///     User is allowed to Isolate Inputs
        /// </summary>
        [Column]
        [IRCategory("Area Control Permissions")]
        [IRDisplayName("Isolate All")]
        [IRDescription(
            "User is allowed to Isolate any Input.  Not just Inputs in Areas that they have permission for.")]
        public bool AreaControlIsolateAll { get; set; }

        /// <summary>
        ///     User can sticky isolate items
        /// </summary>
        [IRDescription("User is allowed to Sticky Isolate an Input.  i.e.  The Input will not be automatically de-isolated on Area Off.")]
        [Column]
        [IRCategory("Area Control Permissions")]
        [IRDisplayName("Sticky Isolate")]
        public bool AreaControlStickyIsolate { get; set; }

        /// <summary>
        ///     Group is allowed to control alarms through the Alarm List screen
        /// </summary>
        [IRDescription("Area List control screens will be displayed to the User")]
        [Column]
        [IRCategory("Area Control Permissions")]
        [IRDisplayName("Area List Control")]
        public bool AreaControlListScreen { get; set; }

        /// <summary>
        /// Turns off the Outside Area when a User exits through a door. Stored as its own column,
        /// separate from the User Tenancy Area setting below, so either, both or neither can be
        /// enabled.
        /// </summary>
        [IRDescription("Outside Area will turn off on a door egress (Exit).")]
        [Column]
        [IRCategory("Access Control")]
        [IRDisplayName("Outside Area Off on Egress (Exit)")]
        public bool LeaveDoorAreaOff { get; set; }

        /// <summary>
        /// Acts on the User's own Tenancy Area rather than on an area tied to the door. It is
        /// independent of LeaveDoorAreaOff.
        /// </summary>
        [IRDescription("User Tenancy Area will turn off on door egress (Exit).")]
        [Column]
        [IRCategory("Access Control")]
        [IRDisplayName("User Area Off on Egress (Exit)")]
        public bool LeaveUserAreaOff { get; set; }

        /// <summary>
        /// Turns off the Inside Area on entry. This pairs with LeaveDoorAreaOff but is not the same
        /// area: exit acts on the Outside Area, entry acts on the Inside Area.
        /// </summary>
        [IRDescription("Inside Area will turn off on a door ingress (Entry).")]
        [Column]
        [IRCategory("Access Control")]
        [IRDisplayName("Inside Area Off on Ingress (Entry)")]
        public bool EnterDoorAreaOff { get; set; }

        /// <summary>
        /// Entry counterpart of LeaveUserAreaOff. Entry and exit are separate columns, so a group
        /// can turn its tenancy area off on entry without turning it off on exit.
        /// </summary>
        [IRDescription("User Tenancy Area will turn off on a door ingress (Entry).")]
        [Column]
        [IRCategory("Access Control")]
        [IRDisplayName("User Area Off on Ingress (Entry)")]
        public bool EnterUserAreaOff { get; set; }

        /// <summary>
        ///     If true this user can be used to validate another user when dual user access is required
        /// </summary>
        [IRDescription(
            "This User can provide a credential to validate another User when 'Dual User' access is required.")]
        [Column]
        [IRCategory("Access Control")]
        [IRDisplayName("Dual User Provider")]
        public bool GenDualUserProvider { get; set; }

        /// <summary>
        ///     Does this user have the ability to override the need for a 2nd user to validate
        /// </summary>
        [IRDescription("This user can override the need for a 2nd user to validate.")]
        [Column]
        [IRCategory("Access Control")]
        [IRDisplayName("Dual User Override")]
        public bool GenOverrideDualUser { get; set; }
    }
}
