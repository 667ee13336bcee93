/*
 * Adds four more RF sensor slots, 16 through 19, to the radio expander module. Each slot has a
 * hex-edited uint device ID and an alarm input choice. The alarm input choice is stored in an
 * enum-typed [Column] property. A matching string property has no backing field: it is rebuilt
 * from that enum on every read and parsed back into it on every write. The enum is therefore the
 * only state, and the checked combo box editor works through the string.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        //Sensor Registry 16
        [Column]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [IRDisplayName("Sensor 16 ID (HEX)")]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        [IRCategory("Sensor Registry")]
        public uint RfSensorID16 { get; set; }


        /// <summary>
        /// Stored form of sensor 16's alarm input choice. Sensor16AlarmSelection reads and writes
        /// through this value.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor16AlarmSelectionEnum { get; set; }


        /// <summary>
        /// Specifies which features of the zone are enabled by the user.
        /// </summary>
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRCategory("Sensor Registry")]
        [RequiredFirmwareVersion("22.2")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [IRDisplayName("Sensor 16 Alarm Input Selection")]
        public string Sensor16AlarmSelection
        {
            get
            {
                // Walks every declared AlarmInputSelection value in Enum.GetValues order, which is
                // sorted by underlying value. It keeps those that IsSensor16AlarmSelected accepts
                // and joins their names with commas and no spaces, so two accepted values X and Y
                // give "X,Y". If none are accepted, the result is an empty string.
                return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor16AlarmSelected).Select(n => n.ToString()));
            }
            set
            {
                // Overwrites the whole stored selection with what ParseAlarmInputSelection returns
                // for the text, rather than merging with the previous value.
                Sensor16AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        //Sensor Registry 17
        [Column]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [IRDisplayName("Sensor 17 ID (HEX)")]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [IRCategory("Sensor Registry")]
        public uint RfSensorID17 { get; set; }

        /// <summary>
        /// Plays the same role as Sensor16AlarmSelectionEnum, for slot 17.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor17AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Unlike the enum above it, this property has no [Column] attribute. It is a computed view
        /// over Sensor17AlarmSelectionEnum.
        /// </summary>
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRCategory("Sensor Registry")]
        [RequiredFirmwareVersion("22.2")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [IRDisplayName("Sensor 17 Alarm Input Selection")]
        public string Sensor17AlarmSelection
        {
            get
            {
                // Same enumeration and join as the sensor 16 getter, filtered by
                // IsSensor17AlarmSelected instead.
                return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor17AlarmSelected).Select(n => n.ToString()));
            }
            set
            {
                // Replaces, rather than merges, the stored slot 17 selection.
                Sensor17AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        //Sensor Registry 18
        [Column]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [IRDisplayName("Sensor 18 ID (HEX)")]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [IRCategory("Sensor Registry")]
        public uint RfSensorID18 { get; set; }

        /// <summary>
        /// Stored alarm input choice for slot 18.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor18AlarmSelectionEnum { get; set; }

        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRCategory("Sensor Registry")]
        [RequiredFirmwareVersion("22.2")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [IRDisplayName("Sensor 18 Alarm Input Selection")]
        public string Sensor18AlarmSelection
        {
            get
            {
                // Output order follows the enum's value order, not the order the user picked items
                // in.
                return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor18AlarmSelected).Select(n => n.ToString()));
            }
            set
            {
                // Writes only the slot 18 enum, leaving the other slots untouched.
                Sensor18AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        //Sensor Registry 19
        [Column]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [IRDisplayName("Sensor 19 ID (HEX)")]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [IRCategory("Sensor Registry")]
        public uint RfSensorID19 { get; set; }

        /// <summary>
        /// Stored alarm input choice for slot 19.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor19AlarmSelectionEnum { get; set; }

        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRCategory("Sensor Registry")]
        [RequiredFirmwareVersion("22.2")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [IRDisplayName("Sensor 19 Alarm Input Selection")]
        public string Sensor19AlarmSelection
        {
            get
            {
                // Filtered by IsSensor19AlarmSelected, so this string changes whenever
                // Sensor19AlarmSelectionEnum does.
                return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor19AlarmSelected).Select(n => n.ToString()));
            }
            set
            {
                // Replaces, rather than merges, the stored slot 19 selection.
                Sensor19AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }

        }

    }
}
