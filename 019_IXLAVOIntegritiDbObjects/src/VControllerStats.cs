#region IXLAVO Preprocessor Information
//  File Path: Integriti.Common/Integriti.DBObjects/VControllerStats.cs
#endregion IXLAVO Preprocessor Information

using System;
using System.ComponentModel;
using IXLAVO.ORM;
using System.IO;
using System.Xml.Serialization;
using IXLAVO.ORM.Mapping;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using system = IXLAVO.Integriti.DbObjects;


namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Each instance holds one row of the database object named VControllerStats. The Column
	/// attributes here give no explicit column names, and no property has logic beyond a plain get
	/// and set.
	/// </summary>
	[Table(NoDDLChecking = true, Name = "VControllerStats")]
	public class VControllerStats : DBObject
	{
		/// <summary>
		/// ID is the only property marked as primary key, so it alone identifies a row.
		/// </summary>
		[PrimaryKey]
		public int ID { get; set; }
		[Column]
		[DisplayName("Controller Name")] //Attribute to set the display name used in the UI for this field when the name is different to the property name
		public string ControllerName { get; set; }
		/// <summary>
		/// IRDisplayName supplies the UI label for each remaining column, as DisplayName does for
		/// ControllerName.
		/// </summary>
		[Column]
		[IRDisplayName("Serial Number")]
		public string SerialNumber { get; set; }
		[Column]
		[IRDisplayName("Site")]
		public string SiteName { get; set; }
		[Column]
		[IRDisplayName("Partition")]
		public string PartitionName { get; set; }
		/// <summary>
		/// The four item counts are separate stored columns, and nothing in this class keeps
		/// NumberOfItems equal to the sum of the other three.
		/// </summary>
		[Column]
		[IRDisplayName("Number of Items")]
		public int NumberOfItems { get; set; }
		[Column]
		[IRDisplayName("Number of Global Items")]
		public int NumberGlobals { get; set; }
		[Column]
		[IRDisplayName("Number of Partitioned Items")]
		public int NumberPartitioned { get; set; }
		[Column]
		[IRDisplayName("Number of Local Items")]
		public int NumberLocalItems { get; set; }
		/// <summary>
		/// The dirty item columns are strings rather than counts, so whatever text they hold is
		/// passed through unparsed.
		/// </summary>
		[Column]
		[IRDisplayName("Dirty Items")]
		public string DirtyItems { get; set; }
		[Column]
		[IRDisplayName("Dirty AURM User Items")]
		public string DirtyAurmUserItems { get; set; }
		[Column]
		[IRDisplayName("Dirty User Items")]
		public string DirtyUserItems { get; set; }
		[Column]
		[IRDisplayName("Firmware Version")]
		public string FirmwareVersion { get; set; }
		/// <summary>
		/// Only LastConnectTimeUTC states its time zone in its label, so this class does not say
		/// how Created is zoned.
		/// </summary>
		[Column]
		[IRDisplayName("Created")]
		public DateTime Created { get; set; }
		[Column]
		[IRDisplayName("Sync Mode")]
		public string SyncMode { get; set; }
		/// <summary>
		/// The database version and write counters use long, which allows values beyond the int
		/// range.
		/// </summary>
		[Column]
		[IRDisplayName("Hardware DB Version")]
		public long HardwareDBVersion { get; set; }
		[Column]
		[IRDisplayName("Hardware Daily Writes")]
		public long HardwareDailyWrites { get; set; }
		[Column]
		[IRDisplayName("Software DB Version")]
		public long SoftwareDBVersion { get; set; }
		[Column]
		[IRDisplayName("Software AURM User DB Version")]
		public long SoftwareAurmUserDBVersion { get; set; }
		[Column]
		[IRDisplayName("Software User DB Version")]
		public long SoftwareUserDBVersion { get; set; }
		[Column]
		[IRDisplayName("Last Server Host Name")]
		public string LastServer { get; set; }
		[Column]
		[IRDisplayName("Last Connect Time (UTC)")]
		public DateTime LastConnectTimeUTC { get; set; }
		/// <summary>
		/// Offline and online minutes are stored values, not computed from LastConnectTimeUTC here,
		/// so changing one leaves the others untouched.
		/// </summary>
		[Column]
		[IRDisplayName("Offline For (Minutes)")]
		public long OfflineForMinutes { get; set; }
		[Column]
		[IRDisplayName("Online For (Minutes)")]
		public long OnlineForMinutes { get; set; }
		[Column]
		[IRDisplayName("Number of Warnings")]
		public int NumberOfWarnings { get; set; }
	}
}
