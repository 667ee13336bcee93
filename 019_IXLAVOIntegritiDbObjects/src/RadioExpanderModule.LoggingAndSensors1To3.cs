/*
 * Adds the stored RF logging flags, the RF remote switch and the first three RF sensor registry
 * slots to RadioExpanderModule, grouped in regions by firmware version. Each sensor slot pairs a
 * 32-bit ID column with an AlarmInputSelection column. It also has a string property, not marked
 * [Column], that shows that enum in a checked combo box editor. Reading the string lists the enum
 * names the slot's predicate accepts, and writing it replaces the stored enum through
 * ParseAlarmInputSelection.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using static IXLAVO.Util.Extensions;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using PostSharp.Extensibility;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class RadioExpanderModule : LANModuleBase
    {
        #region FirmwareChanges

        #region Version 20.0

        /// <summary>
        /// Stored flag under Logging, placed in the Version 20.0 region.
        /// </summary>
        [IRDisplayName("Log Missed RF")]
        [Column]
        [IRDescription("An event is logged to Review to indicate re-synchronizing of a Fob that is slightly out of sync with the Receiver.")]
        [IRCategory("Logging")]
        public bool LogMissedRf { get; set; }

        #endregion

        #region Version 21.2

        /// <summary>
        /// The property name says Send but the display name is Log RF Zone Details, so search by
        /// both when tracing this setting.
        /// </summary>
        [IRDisplayName("Log RF Zone Details")]
        [Column]
        [IRDescription("Log Wireless Sensor activity to Review.")]
        [IRCategory("Logging")]
        public bool SendRfZoneDetails { get; set; }


        /// <summary>
        /// Unlike the other flags, this one carries a Visibility attribute at
        /// Default_WithAutoExpand.
        /// </summary>
        [IRCategory("Remotes")]
        [IRDisplayName("Enable RF Remotes")]
        [Column]
        [IRDescription("Enables RF remotes, all button presses will also be logged in review.")]
        [Visibility(Level = VisLevel.Default_WithAutoExpand)]
        public bool SendRfRemoteDetails { get; set; }

        #endregion


        #region Version 22.2


        /// <summary>
        /// Unsigned 32-bit, so any ID entered through UInt32HexTypeConverter must fit in eight hex
        /// digits.
        /// </summary>
        [Column]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        [IRDisplayName("Sensor 1 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        public UInt32 RfSensorID1 { get; set; }

        /// <summary>
        /// Persisted backing value for Sensor1AlarmSelection. It has no display attributes, so
        /// edits are expected to arrive through the string property.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor1AlarmSelectionEnum { get; set; }

        /// <summary>
        /// Not a column itself. Its value always comes from Sensor1AlarmSelectionEnum, so nothing
        /// here is stored twice.
        /// </summary>
        [IRDisplayName("Sensor 1 Alarm Input Selection")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [RequiredFirmwareVersion("22.2")]
        [IRCategory("Sensor Registry")]
        public string Sensor1AlarmSelection
        {
            // Walks every AlarmInputSelection value in Enum.GetValues order, which sorts by
            // underlying value, keeps those IsSensor1AlarmSelected accepts, and joins their names
            // with commas. When none match, the result is an empty string.
            get { return String.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor1AlarmSelected).Select(x => x.ToString())); }
            // Overwrites the whole enum rather than merging, so a selection left out of the string
            // is dropped.
            set { Sensor1AlarmSelectionEnum = ParseAlarmInputSelection(value); }
        }

        [Column]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        [IRDisplayName("Sensor 2 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        public UInt32 RfSensorID2 { get; set; }

        /// <summary>
        /// Backing column for slot 2, with the same pattern as slot 1.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor2AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 2 Alarm Input Selection")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [RequiredFirmwareVersion("22.2")]
        [IRCategory("Sensor Registry")]
        public string Sensor2AlarmSelection
        {
            // Same projection as slot 1, but filtered by IsSensor2AlarmSelected, so each slot's
            // text follows only its own enum.
            get { return String.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor2AlarmSelected).Select(x => x.ToString())); }
            set { Sensor2AlarmSelectionEnum = ParseAlarmInputSelection(value); }
        }

        [Column]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        [IRDisplayName("Sensor 3 ID (HEX)")]
        [IRCategory("Sensor Registry")]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        public UInt32 RfSensorID3 { get; set; }

        /// <summary>
        /// Backing column for slot 3.
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor3AlarmSelectionEnum { get; set; }

        [IRDisplayName("Sensor 3 Alarm Input Selection")]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [RequiredFirmwareVersion("22.2")]
        [IRCategory("Sensor Registry")]
        public string Sensor3AlarmSelection
        {
            // Uses IsSensor3AlarmSelected. A copied slot must swap this predicate as well as the
            // enum property in the setter.
            get { return String.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(IsSensor3AlarmSelected).Select(x => x.ToString())); }
            set { Sensor3AlarmSelectionEnum = ParseAlarmInputSelection(value); }
        }


        #endregion



        #endregion


    }


}
