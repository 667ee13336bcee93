using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the method used to validate an entity that has been credentialed by a <see cref="LicensePlateCodec"/>.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum LPRMode
    {
        /// <summary>
        /// Disabled.
        /// </summary>
        [IRDescription("Disabled")]
        Disabled,

        /// <summary>
        /// Validate against the associated door.
        /// </summary>
        [IRDescription("Associated Door")]
        AssociatedDoor,

        /// <summary>
        /// Validates against the inside reader of the associated door rather than the door as a
        /// whole.
        /// </summary>
        [IRDescription("Associated Door (Inside Reader)")]
        AssociatedDoorInside,

        /// <summary>
        /// Validates against the outside reader of the associated door. The values follow
        /// declaration order, so SelectedReader is 4.
        /// </summary>
        [IRDescription("Associated Door (Outside Reader)")]
        AssociatedDoorOutside,
        /// <summary>
        /// Validate against the selected reader.
        /// </summary>
        [IRDescription("Selected Reader")]
        SelectedReader
    }
}
