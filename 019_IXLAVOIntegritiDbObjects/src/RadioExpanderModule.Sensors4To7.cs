/*
 * Adds registration slots for RF sensors four to seven to the radio expander module, each pairing
 * a device ID edited in hexadecimal with a set of alarm inputs. Each sensor's input set is stored
 * in an AlarmInputSelection column, while a companion string property shows it to the property
 * editor as comma-separated enum names. Reading that string runs every AlarmInputSelection value
 * through the sensor's IsSensorNAlarmSelected check. Writing it passes the text to
 * ParseAlarmInputSelection and overwrites the stored enum. The four blocks differ only in the
 * sensor number.
 */
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using System.ComponentModel;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.Util;
using System.Xml.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        /// <summary>
        /// Stored as a plain uint column. UInt32HexTypeConverter and the display format only turn
        /// it into hexadecimal for entry and display.
        /// </summary>
        [IRCategory("Sensor Registry")]
        [IRDisplayName("Sensor 4 ID (HEX)")]
        [IRDescription(
            "View or Enter an RF device ID for registration with this module.  The device ID is entered " +
            "in HEXADECIMAL format.")]
        [Column]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public uint RfSensorID4 { get; set; }

        /// <summary>
        /// Stored value behind Sensor4AlarmSelection. It carries no display attributes, so users
        /// edit it through the string property instead.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor4AlarmSelectionEnum { get; set; }

        [IRCategory("Sensor Registry")]
        [IRDisplayName("Sensor 4 Alarm Input Selection")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor4AlarmSelection
        {
            // Enum.GetValues returns members in ascending order of their underlying values, so
            // names come out in that order whatever order they were entered in. If no member
            // passes IsSensor4AlarmSelected, the result lists no names.
            get => string.Join(
                    ",",
                    Enum.GetValues(typeof(AlarmInputSelection))
                        .OfType<AlarmInputSelection>()
                        .Where(IsSensor4AlarmSelected)
                        .Select(x => x.ToString()));
            // Replaces the whole stored selection with the result of ParseAlarmInputSelection
            // instead of adding to the flags already set.
            set => Sensor4AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRCategory("Sensor Registry")]
        [IRDisplayName("Sensor 5 ID (HEX)")]
        [IRDescription(
            "View or Enter an RF device ID for registration with this module.  The device ID is entered " +
            "in HEXADECIMAL format.")]
        [Column]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public uint RfSensorID5 { get; set; }

        /// <summary>
        /// Only this enum is persisted for sensor 5, since Sensor5AlarmSelection has no Column
        /// attribute.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor5AlarmSelectionEnum { get; set; }

        [IRCategory("Sensor Registry")]
        [IRDisplayName("Sensor 5 Alarm Input Selection")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor5AlarmSelection
        {
            // Uses IsSensor5AlarmSelected. Naming another sensor's check here would show that
            // sensor's inputs under sensor 5.
            get => string.Join(
                ",",
                Enum.GetValues(typeof(AlarmInputSelection))
                    .OfType<AlarmInputSelection>()
                    .Where(IsSensor5AlarmSelected)
                    .Select(x => x.ToString()));
            // Writes only sensor 5's column and leaves the other sensors' selections as they are.
            set => Sensor5AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRCategory("Sensor Registry")]
        [IRDisplayName("Sensor 6 ID (HEX)")]
        [IRDescription(
            "View or Enter an RF device ID for registration with this module.  The device ID is entered " +
            "in HEXADECIMAL format.")]
        [Column]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public uint RfSensorID6 { get; set; }

        /// <summary>
        /// Stored selection for sensor 6, read and written only through Sensor6AlarmSelection
        /// below.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor6AlarmSelectionEnum { get; set; }

        [IRCategory("Sensor Registry")]
        [IRDisplayName("Sensor 6 Alarm Input Selection")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor6AlarmSelection
        {
            get => string.Join(
                ",",
                Enum.GetValues(typeof(AlarmInputSelection))
                    .OfType<AlarmInputSelection>()
                    .Where(IsSensor6AlarmSelected)
                    .Select(x => x.ToString()));
            // Overwrites the sensor 6 column in the same way as the sensor 4 setter.
            set => Sensor6AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRCategory("Sensor Registry")]
        [IRDisplayName("Sensor 7 ID (HEX)")]
        [IRDescription(
            "View or Enter an RF device ID for registration with this module.  The device ID is entered " +
            "in HEXADECIMAL format.")]
        [Column]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public uint RfSensorID7 { get; set; }

        /// <summary>
        /// Stored selection for sensor 7, the last slot in this part of the class.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor7AlarmSelectionEnum { get; set; }

        [IRCategory("Sensor Registry")]
        [IRDisplayName("Sensor 7 Alarm Input Selection")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor7AlarmSelection
        {
            // Same enumeration and ordering as the other sensors, filtered by
            // IsSensor7AlarmSelected.
            get => string.Join(
                ",",
                Enum.GetValues(typeof(AlarmInputSelection))
                    .OfType<AlarmInputSelection>()
                    .Where(IsSensor7AlarmSelected)
                    .Select(x => x.ToString()));
            // Overwrites the sensor 7 column with the parsed text.
            set => Sensor7AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }
    }
}
