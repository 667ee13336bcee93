/*
 * Holds the registration settings for RF sensors 24 through 27 of the radio expander module: a
 * hexadecimal device ID and an alarm input selection for each sensor. The ORM persists the ID and
 * the enum selection, because they carry Column attributes. The string selection properties have
 * no Column attribute and only act as an editable text view over the enum. Reading one turns the
 * stored enum into a comma-separated list of display texts. Writing one parses the text back into
 * the enum, so both properties of a sensor share one stored value.
 */
using System;
using System.Linq;
using System.ComponentModel;

using IXLAVO.ORM.Mapping;

using IXLAVO.Util;
using IXLAVO.Util.Translation;


namespace IXLAVO.Integriti.DbObjects {
    /// <summary>
    /// This class acts as the database object used to access the database data.  Only properties
    /// that that have the column attributes on them will be committed to and from the database.
    /// </summary>
    public partial class RadioExpanderModule : LANModuleBase {

        //Properties relating to RF Sensor 24
        [Column()]
        [IRDisplayName("Sensor 24 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat="AlphaNumeric",DataFormatString="Numeric X",ApplyFormatInEditMode=true)]
        public UInt32 RfSensorID24 { get; set; }
 
        /// <summary>
        /// Stored form of sensor 24's alarm input choice; it has no display attributes, so users
        /// edit it through Sensor24AlarmSelection, which reads and writes this value.
        /// </summary>
        [Column()]
        public AlarmInputSelection Sensor24AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Text view of Sensor24AlarmSelectionEnum that is not persisted itself; it is edited as a
        /// checked list of AlarmInputSelection values with a select-all option.
        /// </summary>
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRDisplayName("Sensor 24 Alarm Input Selection")]
        [IRCategory("Sensor Registry")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor24AlarmSelection {
            get {
                // Walks every AlarmInputSelection value in Enum.GetValues order, keeps those
                // IsSensor24AlarmSelected accepts, maps each to display text through the shared
                // SelectionCache and joins them with commas. With nothing selected the result is
                // an empty string; two selected values give something like "text1,text2".
                return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>()
                                    .Where(IsSensor24AlarmSelected)
                                    .Select(SelectionCache.Instance.SelectionToText25));
            }
            set {
                // Replaces the whole stored selection with whatever ParseAlarmInputSelection makes
                // of the text, so the old value is never merged with the new one.
                Sensor24AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        //Properties relating to RF Sensor 25
        [Column()]
        [IRDisplayName("Sensor 25 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID25 { get; set; }

        /// <summary>
        /// Persisted alarm input choice for sensor 25, read and written through
        /// Sensor25AlarmSelection.
        /// </summary>
        [Column()]
        public AlarmInputSelection Sensor25AlarmSelectionEnum { get; set; }

        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRDisplayName("Sensor 25 Alarm Input Selection")]
        [IRCategory("Sensor Registry")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor25AlarmSelection {
            get {
                // Same projection as for sensor 24 but filtered by IsSensor25AlarmSelected; the
                // list follows Enum.GetValues order, not the order in which entries were ticked.
                return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>()
                                    .Where(IsSensor25AlarmSelected)
                                    .Select(SelectionCache.Instance.SelectionToText26));
            }
            set {
                // Text from the checked list goes back into the column-backed enum; the string
                // itself is never stored.
                Sensor25AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        //Properties relating to RF Sensor 26
        [Column()]
        [IRDisplayName("Sensor 26 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID26 { get; set; }

        /// <summary>
        /// Persisted alarm input choice for sensor 26; the string property below is its only edited
        /// form.
        /// </summary>
        [Column()]
        public AlarmInputSelection Sensor26AlarmSelectionEnum { get; set; }

        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRDisplayName("Sensor 26 Alarm Input Selection")]
        [IRCategory("Sensor Registry")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor26AlarmSelection {
            get {
                // Builds the comma-separated text from the values IsSensor26AlarmSelected accepts.
                return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>()
                                    .Where(IsSensor26AlarmSelected)
                                    .Select(SelectionCache.Instance.SelectionToText27));
            }
            set {
                // Any edit to the text overwrites the stored sensor 26 enum in full.
                Sensor26AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

        //Properties relating to RF Sensor 27
        [Column()]
        [IRDisplayName("Sensor 27 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        public UInt32 RfSensorID27 { get; set; }

        /// <summary>
        /// Persisted alarm input choice for sensor 27, the last sensor in this group.
        /// </summary>
        [Column()]
        public AlarmInputSelection Sensor27AlarmSelectionEnum { get; set; }

        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [IRDisplayName("Sensor 27 Alarm Input Selection")]
        [IRCategory("Sensor Registry")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor27AlarmSelection {
            get {
                // Builds the comma-separated text from the values IsSensor27AlarmSelected accepts.
                return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>()
                                    .Where(IsSensor27AlarmSelected)
                                    .Select(SelectionCache.Instance.SelectionToText28));
            }
            set {
                // Parsing shares ParseAlarmInputSelection with the other sensors, so every sensor
                // accepts the same text form.
                Sensor27AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }

    }
}
