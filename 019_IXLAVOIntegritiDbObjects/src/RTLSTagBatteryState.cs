using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the internal battery status of an RTLS asset
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum RTLSTagBatteryState
    {
        /// <summary>
        /// Battery is OK; is detected and its state is OK.
        /// </summary>
        [IRDescription("Battery is Ok")]
        Ok,
        /// <summary>
        /// Battery level is low; connect or take corrective actions to maintain intended operational state.
        /// </summary>
        [IRDescription("Battery is Low")]
        Low,
        /// <summary>
        /// No battery is detected.
        /// </summary>
        [IRDescription("Battery is Absent")]
        Absent,
        /// <summary>
        /// Battery state is not known. May be due to the tag having lost connection most recently.
        /// </summary>
        [IRDescription("Unknown")]
        Unknown
    }
}
