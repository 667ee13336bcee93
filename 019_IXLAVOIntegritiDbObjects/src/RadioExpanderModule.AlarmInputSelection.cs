/*
 * Declares a flags enum, nested in RadioExpanderModule, that selects any combination of four alarm
 * inputs, each one distinct bit, with display text drawn from description attributes.
 */
using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        [Flags]
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum AlarmInputSelection : Int32
        {
            [IRDescription("Alarm 1")]
            Alarm1 = 1,
            [IRDescription("Alarm 2")]
            Alarm2 = 2,
            [IRDescription("Alarm 3")]
            Alarm3 = 4,
            [IRDescription("Alarm 4")]
            Alarm4 = 8,
            None = 0,
            /// <summary>
            /// All equals 15 (1|2|4|8); a partial choice such as Alarm1|Alarm3 gives 5.
            /// </summary>
            All = Alarm1 | Alarm2 | Alarm3 | Alarm4
        }
    }
}
