/*
 * Adds RF sensor slots 8 to 11 to the radio expander module, each made of the same three
 * properties: a 32-bit device ID column entered and shown in hexadecimal, a flags enum column
 * holding the chosen alarm inputs, and a string property that presents those flags as text. The
 * string property has no storage of its own: its getter reads the enum column, and its setter
 * writes the enum column through ParseAlarmInputSelection. Any edit made in the checked combo box
 * therefore ends up in the mapped enum value.
 */
using System;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;
using PostSharp.Aspects;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        /// <summary>
        /// The ID is stored as a plain UInt32. UInt32HexTypeConverter and the "Numeric X" format
        /// only change how it is typed and shown, so entering "1F" stores 31.
        /// </summary>
        [IRDisplayName("Sensor 8 ID (HEX)")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [Column]
        [IRCategory("Sensor Registry")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID8 { get; set; }

        /// <summary>
        /// This is the persisted form of the sensor 8 alarm selection; Sensor8AlarmSelection below
        /// reads and writes only this value.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor8AlarmSelectionEnum { get; set; }

        /// <summary>
        /// This property has no Column attribute, so the mapper does not store it; it exists to
        /// give the editor a comma-separated text form of the flags.
        /// </summary>
        [RequiredFirmwareVersion("22.2")]
        [IRCategory("Sensor Registry")]
        [CheckedComboBoxEditor(EnumType=typeof(AlarmInputSelection), AllowSelectAll=true)]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [IRDisplayName("Sensor 8 Alarm Input Selection")]
        public string Sensor8AlarmSelection
        {
            get
            {
                // None is excluded because HasFlag with a zero value is always true. All is
                // excluded so that a full selection lists only the individual inputs and not an
                // extra combined entry. Enum.GetValues returns members in ascending numeric order,
                // so the text follows flag value and not the order of selection.
                var allAlarms = Enum.GetValues(typeof(AlarmInputSelection))
                    .OfType<AlarmInputSelection>()
                    .Where(flag => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor8AlarmSelectionEnum.HasFlag(flag)); // Get the selected flags except None and All
                // For example, two set flags give their two descriptions joined by a single comma
                // with no space, and a selection of None gives an empty string.
                return string.Join(",", allAlarms.Select(flag => flag.Description()));
            }
            set
            {
                // Whatever ParseAlarmInputSelection returns replaces the whole stored selection,
                // so the setter does not merge with the previous flags.
                Sensor8AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        /// <summary>
        /// This has the same hex entry and storage rules as RfSensorID8, here for slot 9.
        /// </summary>
        [Column]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [IRDisplayName("Sensor 9 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID9 { get; set; }

        /// <summary>
        /// This is the stored flags for sensor 9, read and written only through
        /// Sensor9AlarmSelection.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor9AlarmSelectionEnum { get; set; }

        [RequiredFirmwareVersion("22.2")]
        [IRCategory("Sensor Registry")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [IRDisplayName("Sensor 9 Alarm Input Selection")]
        public string Sensor9AlarmSelection
        {
            // The getter repeats the sensor 8 logic against Sensor9AlarmSelectionEnum, so a change
            // to one slot's text format must be made in all four getters.
            get
            {
                var allAlarms = Enum.GetValues(typeof(AlarmInputSelection))
                    .OfType<AlarmInputSelection>()
                    .Where(flag => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor9AlarmSelectionEnum.HasFlag(flag)); // Get the selected flags except None and All
                return string.Join(",", allAlarms.Select(flag => flag.Description()));
            }
            set
            {
                Sensor9AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        [Column]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [IRDisplayName("Sensor 10 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID10 { get; set; }

        [Column]
        public AlarmInputSelection Sensor10AlarmSelectionEnum { get; set; }

        [RequiredFirmwareVersion("22.2")]
        [IRCategory("Sensor Registry")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [IRDisplayName("Sensor 10 Alarm Input Selection")]
        public string Sensor10AlarmSelection
        {
            get
            {
                // The filter rules are the same as for sensor 8: None and All are dropped, and the
                // remaining members are kept only when all of their bits are set.
                var allAlarms = Enum.GetValues(typeof(AlarmInputSelection))
                    .OfType<AlarmInputSelection>()
                    .Where(flag => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor10AlarmSelectionEnum.HasFlag(flag)); // Get the selected flags except None and All
                return string.Join(",", allAlarms.Select(flag => flag.Description()));
            }
            set
            {
                Sensor10AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        /// <summary>
        /// This holds the slot 11 device ID, stored as UInt32 and edited as hexadecimal text.
        /// </summary>
        [Column]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [IRDisplayName("Sensor 11 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID11 { get; set; }

        /// <summary>
        /// This is the persisted alarm-input flags for sensor 11, the last slot in this part.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor11AlarmSelectionEnum { get; set; }

        [RequiredFirmwareVersion("22.2")]
        [IRCategory("Sensor Registry")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [IRDisplayName("Sensor 11 Alarm Input Selection")]
        public string Sensor11AlarmSelection
        {
            get
            {
                // This getter builds the sensor 11 text from its own enum column in the same way
                // as the other three slots.
                var allAlarms = Enum.GetValues(typeof(AlarmInputSelection))
                    .OfType<AlarmInputSelection>()
                    .Where(flag => flag != AlarmInputSelection.None && flag != AlarmInputSelection.All && Sensor11AlarmSelectionEnum.HasFlag(flag)); // Get the selected flags except None and All
                return string.Join(",", allAlarms.Select(flag => flag.Description()));
            }
            set
            {
                // Setting this text overwrites Sensor11AlarmSelectionEnum, which is the only
                // sensor 11 alarm value that gets persisted.
                Sensor11AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }
    }
}
