/*
 * Global states numbered by declaration order, from None = 0 to Isolated = 16, with Any appended
 * as 17 and given no IRDescription label.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
    public enum GlobalState
    {
        [IRDescription("(None)")] None,
        /// <summary>
        /// Labels are shorter than the names, e.g. InAlarm reads Alarm and Oriented reads
        /// Orientation.
        /// </summary>
        [IRDescription("Alarm")] InAlarm,
        [IRDescription("Mask")] Masked,
        [IRDescription("Orientation")] Oriented,
        [IRDescription("Fault")] Faulty,
        [IRDescription("Range")] Range,
        [IRDescription("Tamper Low")] TamperLow,
        [IRDescription("Tamper High")] TamperHigh,
        [IRDescription("Tamper")] Tamper,
        [IRDescription("Zone Self Test Failure")] ZstFail,
        [IRDescription("Low Battery")] LowBattery,
        [IRDescription("Crypt Failure")] CryptFailure,
        [IRDescription("Poll Failure")] PollFailure,
        [IRDescription("Spare")] Spare,
        [IRDescription("Soaking")] Soaking,
        [IRDescription("Soak Failure")] SoakFailure,
        /// <summary>
        /// Adding members before Any would renumber it, since no value is set explicitly.
        /// </summary>
        [IRDescription("Isolate")] Isolated,
        // Any state: the state an integration event triggers an input into (030 ActionTriggerHandler).
        Any
    }
}
