/*
 * Adds the registry settings for RF sensors 12 to 15 to a LANModuleBase module. Each sensor has a
 * 32-bit device ID, edited in hex, and an AlarmInputSelection flag set. Each flag set is exposed
 * twice: as an enum column, and as a comma-separated text view built from the same value. The text
 * view reads and writes only through the enum property, so both views always agree. Its setter
 * turns the text back into flags with ParseAlarmInputSelection.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects 
{
	public partial class RadioExpanderModule : IXLAVO.Integriti.DbObjects.LANModuleBase
	{
		// Stored values behind the sensor 12 to 15 properties below.
		private System.UInt32 RfSensorID12__Outer { get; set; }
		/// <summary>
		/// Each of these enum values is read as a bit set: one value holds every alarm input chosen
		/// for one sensor, and the text views test it bit by bit with HasFlag.
		/// </summary>
		private AlarmInputSelection Sensor12AlarmSelectionEnum__Outer { get; set; }
		private System.UInt32 RfSensorID13__Outer { get; set; }
		private AlarmInputSelection Sensor13AlarmSelectionEnum__Outer { get; set; }
		private System.UInt32 RfSensorID14__Outer { get; set; }
		private AlarmInputSelection Sensor14AlarmSelectionEnum__Outer { get; set; }
		private System.UInt32 RfSensorID15__Outer { get; set; }
		private AlarmInputSelection Sensor15AlarmSelectionEnum__Outer { get; set; }

		/// <summary>
		/// The ID is stored as a plain unsigned integer. The hex type converter and display format
		/// change only how it is shown and typed, so a stored 6699 is edited as 1A2B.
		/// </summary>
		[IXLAVO.ORM.Mapping.ColumnAttribute]
		[IXLAVO.Util.Translation.IRCategoryAttribute("Sensor Registry")]
		[IXLAVO.Util.Translation.IRDescriptionAttribute("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
		[DisplayFormatInOut(
			EditInputFormat = "AlphaNumeric",
			DataFormatString = "Numeric X",
			ApplyFormatInEditMode = true
		)]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Sensor 12 ID (HEX)")]
		[TypeConverter(typeof(IXLAVO.Util.UInt32HexTypeConverter))]
		public System.UInt32 RfSensorID12
		{
			get
			{
				return this.RfSensorID12__Outer;
			}
			set
			{
				// The only effect is the store, so setting an equal value leaves the object
				// unchanged.
				if (value != this.RfSensorID12__Outer)
				{
					this.RfSensorID12__Outer = value;
				}
			}
		}
		
		/// <summary>
		/// This enum is the value marked as a column. The matching string property has no
		/// ColumnAttribute, so it is only a view of this one.
		/// </summary>
		[IXLAVO.ORM.Mapping.ColumnAttribute]
		public AlarmInputSelection Sensor12AlarmSelectionEnum
		{
			get
			{
				return this.Sensor12AlarmSelectionEnum__Outer;
			}
			set
			{
				if (value != this.Sensor12AlarmSelectionEnum__Outer)
				{
					this.Sensor12AlarmSelectionEnum__Outer = value;
				}
			}
		}
		
		/// <summary>
		/// The checked combo box is bound to the same enum type the text is built from. Each ticked
		/// item's description becomes one comma-separated entry.
		/// </summary>
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Sensor 12 Alarm Input Selection")]
		[IXLAVO.Util.Translation.IRCategoryAttribute("Sensor Registry")]
		[RequiredFirmwareVersion("22.2")]
		[CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
		[IXLAVO.Util.Translation.IRDescriptionAttribute("Specify which Alarm Inputs are to be used for this RF Sensor")]
		public string Sensor12AlarmSelection
		{
			get
			{
				// Walks every defined AlarmInputSelection value in Enum.GetValues order, which is
				// sorted by underlying value, and keeps each one whose bits are all set in the
				// stored value. It then joins their Description texts with commas and no spaces.
				// With members 1 and 2 set (stored 3), both descriptions are listed, and so is any
				// defined member equal to 3. A defined member of 0 passes HasFlag for any stored
				// value and would always appear. A stored 0 with no zero member gives an empty
				// string.
				return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(val => Sensor12AlarmSelectionEnum.HasFlag(val)).Select(val => val.Description()));
			}
			set
			{
				// Assigns through the enum property rather than the backing value, so the change
				// check still applies. A round trip relies on ParseAlarmInputSelection accepting
				// the descriptions the getter joins.
				Sensor12AlarmSelectionEnum = ParseAlarmInputSelection(value);
			}
		}
		
		[IXLAVO.ORM.Mapping.ColumnAttribute]
		[IXLAVO.Util.Translation.IRDescriptionAttribute("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
		[IXLAVO.Util.Translation.IRCategoryAttribute("Sensor Registry")]
		[DisplayFormatInOut(
			EditInputFormat = "AlphaNumeric",
			DataFormatString = "Numeric X",
			ApplyFormatInEditMode = true
		)]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Sensor 13 ID (HEX)")]
		[TypeConverter(typeof(IXLAVO.Util.UInt32HexTypeConverter))]
		public System.UInt32 RfSensorID13
		{
			// Same hex-edited ID as sensor 12, with its own backing value.
			get
			{
				return this.RfSensorID13__Outer;
			}
			set
			{
				if (value != this.RfSensorID13__Outer)
				{
					this.RfSensorID13__Outer = value;
				}
			}
		}
		
		/// <summary>
		/// Column holding sensor 13's flags, the only store behind Sensor13AlarmSelection.
		/// </summary>
		[IXLAVO.ORM.Mapping.ColumnAttribute]
		public AlarmInputSelection Sensor13AlarmSelectionEnum
		{
			get
			{
				return this.Sensor13AlarmSelectionEnum__Outer;
			}
			set
			{
				if (value != this.Sensor13AlarmSelectionEnum__Outer)
				{
					this.Sensor13AlarmSelectionEnum__Outer = value;
				}
			}
		}
		
		[IXLAVO.Util.Translation.IRDescriptionAttribute("Specify which Alarm Inputs are to be used for this RF Sensor")]
		[IXLAVO.Util.Translation.IRCategoryAttribute("Sensor Registry")]
		[CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
		[RequiredFirmwareVersion("22.2")]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Sensor 13 Alarm Input Selection")]
		public string Sensor13AlarmSelection
		{
			get
			{
				// Same join as for sensor 12, reading sensor 13's flags. When copying a block for
				// another sensor, both the HasFlag source here and the setter target below must be
				// renamed, or two sensors would share one value.
				return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(val => Sensor13AlarmSelectionEnum.HasFlag(val)).Select(val => val.Description()));
			}
			set
			{
				// Writes sensor 13's flags only. Text that parses to the current value leaves them
				// unchanged.
				Sensor13AlarmSelectionEnum = ParseAlarmInputSelection(value);
			}
		}
		
		[IXLAVO.Util.Translation.IRCategoryAttribute("Sensor Registry")]
		[IXLAVO.ORM.Mapping.ColumnAttribute]
		[IXLAVO.Util.Translation.IRDescriptionAttribute("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
		[DisplayFormatInOut(
			EditInputFormat = "AlphaNumeric",
			DataFormatString = "Numeric X",
			ApplyFormatInEditMode = true
		)]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Sensor 14 ID (HEX)")]
		[TypeConverter(typeof(IXLAVO.Util.UInt32HexTypeConverter))]
		public System.UInt32 RfSensorID14
		{
			// Sensor 14's ID, stored apart from the others.
			get
			{
				return this.RfSensorID14__Outer;
			}
			set
			{
				if (value != this.RfSensorID14__Outer)
				{
					this.RfSensorID14__Outer = value;
				}
			}
		}
		
		[IXLAVO.ORM.Mapping.ColumnAttribute]
		public AlarmInputSelection Sensor14AlarmSelectionEnum
		{
			get
			{
				return this.Sensor14AlarmSelectionEnum__Outer;
			}
			set
			{
				if (value != this.Sensor14AlarmSelectionEnum__Outer)
				{
					this.Sensor14AlarmSelectionEnum__Outer = value;
				}
			}
		}
		
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Sensor 14 Alarm Input Selection")]
		[CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
		[IXLAVO.Util.Translation.IRDescriptionAttribute("Specify which Alarm Inputs are to be used for this RF Sensor")]
		[IXLAVO.Util.Translation.IRCategoryAttribute("Sensor Registry")]
		[RequiredFirmwareVersion("22.2")]
		public string Sensor14AlarmSelection
		{
			get
			{
				// Builds sensor 14's text from Sensor14AlarmSelectionEnum in the same way as for
				// sensor 12.
				return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(val => Sensor14AlarmSelectionEnum.HasFlag(val)).Select(val => val.Description()));
			}
			set
			{
				// Parsed flags go to sensor 14's enum property, which the getter above reads back.
				Sensor14AlarmSelectionEnum = ParseAlarmInputSelection(value);
			}
		}
		
		/// <summary>
		/// The attributes match the other ID properties. Only their order differs, so they carry
		/// the same column, hex conversion and category.
		/// </summary>
		[DisplayFormatInOut(
			EditInputFormat = "AlphaNumeric",
			DataFormatString = "Numeric X",
			ApplyFormatInEditMode = true
		)]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Sensor 15 ID (HEX)")]
		[TypeConverter(typeof(IXLAVO.Util.UInt32HexTypeConverter))]
		[IXLAVO.ORM.Mapping.ColumnAttribute]
		[IXLAVO.Util.Translation.IRDescriptionAttribute("View or Enter an RF device ID for registration with this module.  The device ID is entered in HEXADECIMAL format.")]
		[IXLAVO.Util.Translation.IRCategoryAttribute("Sensor Registry")]
		public System.UInt32 RfSensorID15
		{
			get
			{
				return this.RfSensorID15__Outer;
			}
			set
			{
				if (value != this.RfSensorID15__Outer)
				{
					this.RfSensorID15__Outer = value;
				}
			}
		}
		
		[IXLAVO.ORM.Mapping.ColumnAttribute]
		public AlarmInputSelection Sensor15AlarmSelectionEnum
		{
			get
			{
				return this.Sensor15AlarmSelectionEnum__Outer;
			}
			set
			{
				if (value != this.Sensor15AlarmSelectionEnum__Outer)
				{
					this.Sensor15AlarmSelectionEnum__Outer = value;
				}
			}
		}
		
		[IXLAVO.Util.Translation.IRCategoryAttribute("Sensor Registry")]
		[CheckedComboBoxEditor(EnumType = typeof(AlarmInputSelection), AllowSelectAll = true)]
		[IXLAVO.Util.Translation.IRDescriptionAttribute("Specify which Alarm Inputs are to be used for this RF Sensor")]
		[IXLAVO.Util.Translation.IRDisplayNameAttribute("Sensor 15 Alarm Input Selection")]
		[RequiredFirmwareVersion("22.2")]
		public string Sensor15AlarmSelection
		{
			get
			{
				// Builds sensor 15's text from its own flags. Order and separators are the same as
				// for the other sensors.
				return string.Join(",", Enum.GetValues(typeof(AlarmInputSelection)).OfType<AlarmInputSelection>().Where(val => Sensor15AlarmSelectionEnum.HasFlag(val)).Select(val => val.Description()));
			}
			set
			{
				// Completes the round trip for sensor 15 through the enum property and its change
				// check.
				Sensor15AlarmSelectionEnum = ParseAlarmInputSelection(value);
			}
		}
	}
}
