using Newtonsoft.Json;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase 
    {
        /// <summary>
        /// Selection for how each of inputs 25 to 31 raises an alarm. No values are assigned, so
        /// members take their declaration order starting at 0; inserting or reordering members
        /// changes the stored number of every later member.
        /// </summary>
        public enum AlarmInputSelection
        {
            /// <summary>
            /// Value 0, so a new RadioExpanderModule starts with every Sensor25 to Sensor31
            /// selection set to Instant unless it is assigned.
            /// </summary>
            Instant,
            /// <summary>
            /// Value 1; the length of the delay is not held in this record.
            /// </summary>
            Delay,
            /// <summary>
            /// Value 2, for end-of-line inputs.
            /// </summary>
            Eol,
            /// <summary>
            /// The last member, value 3. New selections belong after it so existing stored values
            /// keep their meaning.
            /// </summary>
            NotUsed
        }

        /// <summary>
        /// Sensor Input 25 reconfigured to RF SensorID
        /// </summary>
        public uint RfSensorID25 { get; set; }

        /// <summary>
        /// Sensor Input 25's Alarm Selection
        /// </summary>
        public AlarmInputSelection Sensor25AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Sensor Input 26 reconfigured to RF SensorID
        /// </summary>
        public uint RfSensorID26 { get; set; }

        /// <summary>
        /// Sensor Input 26's Alarm Selection
        /// </summary>
        public AlarmInputSelection Sensor26AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Sensor Input 27 reconfigured to RF SensorID
        /// </summary>
        public uint RfSensorID27 { get; set; }

        /// <summary>
        /// Sensor Input 27's Alarm Selection
        /// </summary>
        public AlarmInputSelection Sensor27AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Sensor Input 28 reconfigured to RF SensorID
        /// </summary>
        public uint RfSensorID28 { get; set; }

        /// <summary>
        /// Sensor Input 28's Alarm Selection
        /// </summary>
        public AlarmInputSelection Sensor28AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Sensor Input 29 reconfigured to RF SensorID
        /// </summary>
        public uint RfSensorID29 { get; set; }

        /// <summary>
        /// Sensor Input 29's Alarm Selection
        /// </summary>
        public AlarmInputSelection Sensor29AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Sensor Input 30 reconfigured to RF SensorID
        /// </summary>
        public uint RfSensorID30 { get; set; }

        /// <summary>
        /// Sensor Input 30's Alarm Selection
        /// </summary>
        public AlarmInputSelection Sensor30AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Sensor Input 31 reconfigured to RF SensorID
        /// </summary>
        public uint RfSensorID31 { get; set; }

        /// <summary>
        /// Sensor Input 31's Alarm Selection
        /// </summary>
        public AlarmInputSelection Sensor31AlarmSelectionEnum { get; set; }

    }
}
