/*
 * Twelve device states numbered 0 to 11 by declaration order, each with an IRDescription label
 * equal to its name, converted through EnumDescriptionTypeConverter.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DeviceState
    {
        /// <summary>
        /// Unknown is 0, so a default-initialised DeviceState field reads as Unknown.
        /// </summary>
        [IRDescription("Unknown")] Unknown,
        [IRDescription("Offline")] Offline,
        [IRDescription("Online")] Online,
        [IRDescription("Connected")] Connected,
        [IRDescription("Ringing")] Ringing,
        [IRDescription("Dialling")] Dialling,
        [IRDescription("Alarm")] Alarm,
        [IRDescription("Connecting")] Connecting,
        [IRDescription("Enabled")] Enabled,
        [IRDescription("Disabled")] Disabled,
        [IRDescription("Unmonitored")] Unmonitored,
        [IRDescription("Error")] Error,
    }
}
