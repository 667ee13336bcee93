using IXLAVO.Util;
using System.ComponentModel;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the persistence of this text command to the display.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum OSDPTextUpdateOptions
    {
        /// <summary>
        /// The reader should display this text command immediately if the device supports it.
        /// </summary>
        [IRDescription("Update Immediately")]
        Immediately,

        /// <summary>
        /// The reader should update once the <b>Temporary Time</b> window has expired.
        /// </summary>
        [IRDescription("Wait Before Updating")]
        Wait
    }
}
