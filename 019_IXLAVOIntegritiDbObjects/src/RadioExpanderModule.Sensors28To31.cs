/*
 * Adds four RF sensor slots, 28 to 31, to the radio expander module. Each slot has a hexadecimal
 * device ID, an alarm input selection held as an AlarmInputSelection value, and a comma-separated
 * string view of that selection for a checked combo box editor. Only the ID and enum properties
 * carry Column. The string property reads from and writes to the enum property, so edits made
 * through the string end up in the enum value.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        /// <summary>
        /// The TypeConverter and display format show and accept this ID as hexadecimal, while the
        /// value itself stays a plain 32-bit unsigned integer.
        /// </summary>
        [IRDisplayName("Sensor 28 ID (HEX)"), IRCategory("Sensor Registry"), Column, IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format."), TypeConverter(typeof(UInt32HexTypeConverter)), DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID28
        {
            get; set;
        }

        /// <summary>
        /// Stored form of the sensor 28 selection; Sensor28AlarmSelection is a string view over it
        /// with no column of its own.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor28AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 28 Alarm Input Selection"), IRCategory("Sensor Registry"), IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor"), CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true), RequiredFirmwareVersion("22.2")]
        public string Sensor28AlarmSelection
        {
            // Enum.GetValues returns values sorted by their unsigned magnitude, so names come out
            // in ascending numeric order, whatever order they were ticked in. Values that
            // IsSensor28AlarmSelected rejects are dropped, and if none pass the result is an empty
            // string.
            get => string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor28AlarmSelected).Select(n => n.ToString()));
            // The parsed result replaces the whole enum value rather than being merged with the
            // previous selection, so a string naming one input clears any others.
            set => Sensor28AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRDisplayName("Sensor 29 ID (HEX)"), IRCategory("Sensor Registry"), Column, IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format."), TypeConverter(typeof(UInt32HexTypeConverter)), DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID29
        {
            get; set;
        }

        /// <summary>
        /// Stored form of the sensor 29 selection, read and written through Sensor29AlarmSelection.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor29AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 29 Alarm Input Selection"), IRCategory("Sensor Registry"), IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor"), CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true), RequiredFirmwareVersion("22.2")]
        public string Sensor29AlarmSelection
        {
            // Same pattern as sensor 28 but filtered by IsSensor29AlarmSelected; copying this
            // block for another sensor means changing the predicate, the enum property and the
            // setter target together, or one slot will show or overwrite another's selection.
            get => string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor29AlarmSelected).Select(n => n.ToString()));
            set => Sensor29AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRDisplayName("Sensor 30 ID (HEX)"), IRCategory("Sensor Registry"), Column, IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format."), TypeConverter(typeof(UInt32HexTypeConverter)), DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID30
        {
            get; set;
        }

        [Column]
        public AlarmInputSelection Sensor30AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 30 Alarm Input Selection"), IRCategory("Sensor Registry"), IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor"), CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true), RequiredFirmwareVersion("22.2")]
        public string Sensor30AlarmSelection
        {
            get => string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor30AlarmSelected).Select(n => n.ToString()));
            // Writes only Sensor30AlarmSelectionEnum; the sensor 30 ID is left as it was.
            set => Sensor30AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRDisplayName("Sensor 31 ID (HEX)"), IRCategory("Sensor Registry"), Column, IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format."), TypeConverter(typeof(UInt32HexTypeConverter)), DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID31
        {
            get; set;
        }

        [Column]
        public AlarmInputSelection Sensor31AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 31 Alarm Input Selection"), IRCategory("Sensor Registry"), IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor"), CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true), RequiredFirmwareVersion("22.2")]
        public string Sensor31AlarmSelection
        {
            // Last slot here; its getter and setter pair with Sensor31AlarmSelectionEnum in the
            // same way as the earlier slots.
            get => string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor31AlarmSelected).Select(n => n.ToString()));
            set => Sensor31AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }
    }
}
