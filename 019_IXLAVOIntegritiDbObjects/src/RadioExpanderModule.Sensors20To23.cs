/*
 * Adds RF sensor registration slots 20 to 23 to the radio expander module, each made of a stored
 * 32-bit device ID and a stored alarm-input enum. The ID is kept as a plain uint and is shown and
 * edited in hexadecimal through its type converter and display format. For each sensor, a string
 * property with no Column attribute presents the enum as comma-separated text. Its getter walks
 * every defined AlarmInputSelection value, keeps those the sensor's predicate accepts and turns
 * each into text through the shared SelectionCache instance. Its setter parses edited text back
 * into the enum column, so the string is only a view over that column.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        #region RF Device Registration

        /// <summary>
        /// The same attribute set repeats for sensors 21 to 23, with only the sensor number in
        /// names and labels changing.
        /// </summary>
        [IRDisplayName("Sensor 20 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [Column()]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public uint RfSensorID20 { get; set; }

        /// <summary>
        /// This column holds the real selection, and Sensor20AlarmSelection reads from it and
        /// writes to it.
        /// </summary>
        [Column()]
        public AlarmInputSelection Sensor20AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Shown only for firmware 22.2 or later, and edited as a checked combo box over
        /// AlarmInputSelection values with a select-all option.
        /// </summary>
        [IRDisplayName("Sensor 20 Alarm Input Selection")]
        [IRCategory("Sensor Registry")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [RequiredFirmwareVersion("22.2")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        public string Sensor20AlarmSelection
        {
            // Enum.GetValues returns values sorted by their underlying value, so the text follows
            // enum order, not the order the user ticked them. When no value passes the predicate,
            // String.Join yields an empty string.
            get => String.Join(",",
               Enum.GetValues(typeof(AlarmInputSelection))
                   .OfType<AlarmInputSelection>()
                   .Where(IsSensor20AlarmSelected)
                   .Select(SelectionCache.Instance.SelectionToText21));
            // Whatever ParseAlarmInputSelection returns replaces the whole stored selection;
            // nothing is merged with the previous value.
            set => Sensor20AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRDisplayName("Sensor 21 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [Column()]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public uint RfSensorID21 { get; set; }

        [Column()]
        public AlarmInputSelection Sensor21AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 21 Alarm Input Selection")]
        [IRCategory("Sensor Registry")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [RequiredFirmwareVersion("22.2")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        public string Sensor21AlarmSelection
        {
            // Same pattern as sensor 20, using this sensor's own predicate and text selector.
            get => String.Join(",",
               Enum.GetValues(typeof(AlarmInputSelection))
                   .OfType<AlarmInputSelection>()
                   .Where(IsSensor21AlarmSelected)
                   .Select(SelectionCache.Instance.SelectionToText22));
            set => Sensor21AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRDisplayName("Sensor 22 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [Column()]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public uint RfSensorID22 { get; set; }

        [Column()]
        public AlarmInputSelection Sensor22AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 22 Alarm Input Selection")]
        [IRCategory("Sensor Registry")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [RequiredFirmwareVersion("22.2")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        public string Sensor22AlarmSelection
        {
            get => String.Join(",",
               Enum.GetValues(typeof(AlarmInputSelection))
                   .OfType<AlarmInputSelection>()
                   .Where(IsSensor22AlarmSelected)
                   .Select(SelectionCache.Instance.SelectionToText23));
            set => Sensor22AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        [IRDisplayName("Sensor 23 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [Column()]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public uint RfSensorID23 { get; set; }

        [Column()]
        public AlarmInputSelection Sensor23AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 23 Alarm Input Selection")]
        [IRCategory("Sensor Registry")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [RequiredFirmwareVersion("22.2")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        public string Sensor23AlarmSelection
        {
            // The text is rebuilt on every read, so a change to Sensor23AlarmSelectionEnum shows
            // at once with no cached string to refresh.
            get => String.Join(",",
               Enum.GetValues(typeof(AlarmInputSelection))
                   .OfType<AlarmInputSelection>()
                   .Where(IsSensor23AlarmSelected)
                   .Select(SelectionCache.Instance.SelectionToText24));
            // Like the other three setters, this one writes only the enum column and leaves
            // RfSensorID23 untouched.
            set => Sensor23AlarmSelectionEnum = ParseAlarmInputSelection(value);
        }

        #endregion
    }
}
