/*
 * Exposes the RF sensor registry of a LAN radio expander module: a hexadecimal 32-bit sensor ID
 * and a flags enum choosing which alarm inputs that sensor drives, shown to the editor as a
 * comma-separated string of member names. The string property turns the stored enum into names on
 * read and parses names back into one combined enum value on write through
 * ParseAlarmInputSelection. GetAlarmInputSelection and SetAlarmInputSelection give zero-based,
 * index-driven access to the per-sensor selection strings, so callers can loop over sensors 1 to
 * 32 instead of naming each property.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using PostSharp.Extensibility;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// This Entity represents a LAN Radio Expander module
    /// </summary>
    /// <inheritdoc />
    public partial class RadioExpanderModule: LANModuleBase
    {
        /// <summary>
        /// Shared by every IRCategory attribute in this region so the sensor ID and the selection
        /// string are grouped under one editor category; renaming it moves both together.
        /// </summary>
        private const string CATEGORY_DISPLAY_STR_SENSOR_REGISTRY = "Sensor Registry";

        #region RF Devices

        /// <summary>
        /// This is the 32 bit RF Device ID that is unique to each RF device.
        /// </summary>
        [IRDisplayName("Sensor 32 ID (HEX)")]
        [IRCategory(CATEGORY_DISPLAY_STR_SENSOR_REGISTRY)]
        [DisplayFormatInOut(EditInputFormat = "AlphaNumeric", DataFormatString = "Numeric X", ApplyFormatInEditMode = true)]
        [Column]
        [IRDescription("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
        [TypeConverter(typeof(UInt32HexTypeConverter))]
        public uint RfSensorID32 { get; set; }

        /// <summary>
        /// This enumerated list controls a dropdown menu that lets the user select which Alarm Inputs of this module the 
        /// 32 bit sensor (as per setting the RfSensorID32 property) will be in control of. 
        /// </summary>
        [Column]
        public AlarmInputSelection Sensor32AlarmSelectionEnum { get; set; }

        /// <summary>
        /// This property lets the user select which Alarm Inputs of this module the 
        /// 32 bit sensor (as per setting the RfSensorID32 property) will be in control of. 
        /// </summary>
        [IRDisplayName("Sensor 32 Alarm Input Selection")]
        [IRCategory(CATEGORY_DISPLAY_STR_SENSOR_REGISTRY)]
        [IRDescription("Specify which Alarm Inputs are to be used for this RF Sensor")]
        [CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
        [RequiredFirmwareVersion("22.2")]
        public string Sensor32AlarmSelection
        {
            // The string is derived on every read from Sensor32AlarmSelectionEnum, which is the
            // only stored form of this selection.
            get
            {
                // Lists each defined AlarmInputSelection member whose bits are all set in the
                // stored value, in the order Enum.GetValues returns them, joined with commas and
                // no spaces. For example, if the stored value combines two single-bit members A
                // and B, the result is "A,B". A member covering several bits is listed only when
                // all of its bits are set.
                return string.Join(
                    ",",
                    Enum.GetValues(typeof (AlarmInputSelection)).OfType<AlarmInputSelection>().Where(p => Sensor32AlarmSelectionEnum.HasFlag(p)).Select(
                        p => p.ToString()));
            }
            // Writing replaces the whole selection rather than adding to it, because the parsed
            // value overwrites the enum property.
            set
            {
                // Parsing ORs the named members together, so the text produced by the getter can
                // be written back and yields the same combined value.
                Sensor32AlarmSelectionEnum = ParseAlarmInputSelection(value);
            }
        }


        /// <summary>
        /// Used to index into this instance using its zero based alarm input selection
        /// </summary>
        /// <param name="index">Zero Based alarm input selection</param>
        /// <returns>An alarm input selection</returns>
        /// <exception cref="IndexOutOfRangeException"></exception>
        public string GetAlarmInputSelection(int index)
        {
            // Maps a zero-based index to the one-based property name: index 0 reads
            // Sensor1AlarmSelection, index 5 reads Sensor6AlarmSelection, and index 31 reads
            // Sensor32AlarmSelection. Only 0 through 31 are accepted.
            switch (index)
            {
                case 0:
                    return Sensor1AlarmSelection;
                case 1:
                    return Sensor2AlarmSelection;
                case 2:
                    return Sensor3AlarmSelection;
                case 3:
                    return Sensor4AlarmSelection;
                case 4:
                    return Sensor5AlarmSelection;
                case 5:
                    return Sensor6AlarmSelection;
                case 6:
                    return Sensor7AlarmSelection;
                case 7:
                    return Sensor8AlarmSelection;
                case 8:
                    return Sensor9AlarmSelection;
                case 9:
                    return Sensor10AlarmSelection;
                case 10:
                    return Sensor11AlarmSelection;
                case 11:
                    return Sensor12AlarmSelection;
                case 12:
                    return Sensor13AlarmSelection;
                case 13:
                    return Sensor14AlarmSelection;
                case 14:
                    return Sensor15AlarmSelection;
                case 15:
                    return Sensor16AlarmSelection;
                case 16:
                    return Sensor17AlarmSelection;
                case 17:
                    return Sensor18AlarmSelection;
                case 18:
                    return Sensor19AlarmSelection;
                case 19:
                    return Sensor20AlarmSelection;
                case 20:
                    return Sensor21AlarmSelection;
                case 21:
                    return Sensor22AlarmSelection;
                case 22:
                    return Sensor23AlarmSelection;
                case 23:
                    return Sensor24AlarmSelection;
                case 24:
                    return Sensor25AlarmSelection;
                case 25:
                    return Sensor26AlarmSelection;
                case 26:
                    return Sensor27AlarmSelection;
                case 27:
                    return Sensor28AlarmSelection;
                case 28:
                    return Sensor29AlarmSelection;
                case 29:
                    return Sensor30AlarmSelection;
                case 30:
                    return Sensor31AlarmSelection;
                case 31:
                    return Sensor32AlarmSelection;
                // A negative index or one of 32 or more has no matching sensor property and raises
                // IndexOutOfRangeException instead of returning a value.
                default:
                    throw new IndexOutOfRangeException();
            }
        }

        /// <summary>
        /// Used to index into this instance using its zero based alarm input selection
        /// </summary>
        /// <param name="index">Zero Based alarm input selection</param>
        /// <param name="alarmInputSelection">An alarm input selection</param>
        /// <exception cref="IndexOutOfRangeException"></exception>
        public void SetAlarmInputSelection(int index, string alarmInputSelection)
        {
            // Uses the same index-to-property mapping as GetAlarmInputSelection, so a value set at
            // an index is read back from the same property. For index 31 the string goes through
            // the Sensor32AlarmSelection setter and is stored as the parsed flags enum, so reading
            // it back returns the normalized name list rather than the exact text passed in.
            switch (index)
            {
                case 0:
                    Sensor1AlarmSelection = alarmInputSelection;
                    break;
                case 1:
                    Sensor2AlarmSelection = alarmInputSelection;
                    break;
                case 2:
                    Sensor3AlarmSelection = alarmInputSelection;
                    break;
                case 3:
                    Sensor4AlarmSelection = alarmInputSelection;
                    break;
                case 4:
                    Sensor5AlarmSelection = alarmInputSelection;
                    break;
                case 5:
                    Sensor6AlarmSelection = alarmInputSelection;
                    break;
                case 6:
                    Sensor7AlarmSelection = alarmInputSelection;
                    break;
                case 7:
                    Sensor8AlarmSelection = alarmInputSelection;
                    break;
                case 8:
                    Sensor9AlarmSelection = alarmInputSelection;
                    break;
                case 9:
                    Sensor10AlarmSelection = alarmInputSelection;
                    break;
                case 10:
                    Sensor11AlarmSelection = alarmInputSelection;
                    break;
                case 11:
                    Sensor12AlarmSelection = alarmInputSelection;
                    break;
                case 12:
                    Sensor13AlarmSelection = alarmInputSelection;
                    break;
                case 13:
                    Sensor14AlarmSelection = alarmInputSelection;
                    break;
                case 14:
                    Sensor15AlarmSelection = alarmInputSelection;
                    break;
                case 15:
                    Sensor16AlarmSelection = alarmInputSelection;
                    break;
                case 16:
                    Sensor17AlarmSelection = alarmInputSelection;
                    break;
                case 17:
                    Sensor18AlarmSelection = alarmInputSelection;
                    break;
                case 18:
                    Sensor19AlarmSelection = alarmInputSelection;
                    break;
                case 19:
                    Sensor20AlarmSelection = alarmInputSelection;
                    break;
                case 20:
                    Sensor21AlarmSelection = alarmInputSelection;
                    break;
                case 21:
                    Sensor22AlarmSelection = alarmInputSelection;
                    break;
                case 22:
                    Sensor23AlarmSelection = alarmInputSelection;
                    break;
                case 23:
                    Sensor24AlarmSelection = alarmInputSelection;
                    break;
                case 24:
                    Sensor25AlarmSelection = alarmInputSelection;
                    break;
                case 25:
                    Sensor26AlarmSelection = alarmInputSelection;
                    break;
                case 26:
                    Sensor27AlarmSelection = alarmInputSelection;
                    break;
                case 27:
                    Sensor28AlarmSelection = alarmInputSelection;
                    break;
                case 28:
                    Sensor29AlarmSelection = alarmInputSelection;
                    break;
                case 29:
                    Sensor30AlarmSelection = alarmInputSelection;
                    break;
                case 30:
                    Sensor31AlarmSelection = alarmInputSelection;
                    break;
                case 31:
                    Sensor32AlarmSelection = alarmInputSelection;
                    break;
                // Out-of-range indexes throw before anything is assigned, so no sensor property is
                // changed.
                default:
                    throw new IndexOutOfRangeException();
            }
        }


        /// <summary>
        /// Converts comma-separated member names into a single flags value. The string is split
        /// into enum members by the shared Misc helper, and this method only combines the members
        /// it returns.
        /// </summary>
        private AlarmInputSelection ParseAlarmInputSelection(string commaSeparatedAlarmInputsStr)
        {
            // Starting from None means that when the helper yields no members, the method returns
            // None.
            var alarmInputSelection = AlarmInputSelection.None;

            // Combine all alarm input selections into one
            var selections = IXLAVO.Util.Misc.ConvertCommaSeparatedStringToEnumList<AlarmInputSelection>(commaSeparatedAlarmInputsStr);
            // ORing makes order and repeats irrelevant: "A,B", "B,A" and "A,A,B" all give the same
            // combined value.
            foreach (var selection in selections)
            {
                alarmInputSelection |= selection;
            }

            // The combined value holds the union of every parsed member's bits and is what the
            // Sensor32AlarmSelection setter stores.
            return alarmInputSelection;
        }

        #endregion
    }
}
