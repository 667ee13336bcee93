/*
 * Maps a NemTek communications task onto database columns: the controller's IP address and TCP
 * port, an input to alarm when the link is down, and up to eight energizer links. The properties
 * are plain get/set storage, and their attributes give each one its column mapping, display text
 * and category, Configuration or Energizers.
 */
using IXLAVO.ORM.Mapping;
using static IXLAVO.Util.Extensions;
using IXLAVO.Util.Translation;
using System;
using System.Reflection;

namespace IXLAVO.Integriti.DbObjects
{
	public partial class NemTekCTProgramming : CommsTaskProgramming
	{

		#region Configuration
		[Column]
		[IRDisplayName("IP Address")]
		[IRDescription("View or Enter the IP Address of the NemTek system.")]
		[IRCategory("Configuration")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IpAddress]
		public string IPAddress { get; set; }

		[Column]
		[IRDisplayName("Port")]
		[IRDescription("View or Enter the Server TCP Port Number of the NemTek system.")]
		[IRCategory("Configuration")]
		public UInt16 Port { get; set; } = 7890;

		/// <summary>
		/// Reference to an Input held through the OnlineInput_ID column; it stays null until one is
		/// assigned.
		/// </summary>
		[ManyToOne(ColumnName = "OnlineInput_ID")]
		[IRCategory("Configuration")]
		[IRDisplayName("Online Input")]
		[IRDescription("Input to alarm when not online")]
		public Input OnlineInput { get; set; }

		#endregion

		#region Energizers
		/// <summary>
		/// Each energizer slot is a many-to-one reference held in a column named after the slot,
		/// with TypeFilter narrowing the choices to VirtualModule.
		/// </summary>
		[ManyToOne(ColumnName = "Energizer1")]
		[IRDisplayName("Energizer 1")]
		[IRCategory("Energizers")]
		[TypeFilter(typeof(VirtualModule))]
		public VirtualModule Energizer1 { get; set; }

		[ManyToOne(ColumnName = "Energizer2")]
		[IRDisplayName("Energizer 2")]
		[TypeFilter(typeof(VirtualModule))]
		[IRCategory("Energizers")]
		public VirtualModule Energizer2 { get; set; }

		[ManyToOne(ColumnName = "Energizer3")]
		[IRDisplayName("Energizer 3")]
		[IRCategory("Energizers")]
		[TypeFilter(typeof(VirtualModule))]
		public VirtualModule Energizer3 { get; set; }

		[ManyToOne(ColumnName = "Energizer4")]
		[IRDisplayName("Energizer 4")]
		[TypeFilter(typeof(VirtualModule))]
		[IRCategory("Energizers")]
		public VirtualModule Energizer4 { get; set; }

		[ManyToOne(ColumnName = "Energizer5")]
		[IRDisplayName("Energizer 5")]
		[IRCategory("Energizers")]
		[TypeFilter(typeof(VirtualModule))]
		public VirtualModule Energizer5 { get; set; }

		[ManyToOne(ColumnName = "Energizer6")]
		[IRDisplayName("Energizer 6")]
		[TypeFilter(typeof(VirtualModule))]
		[IRCategory("Energizers")]
		public VirtualModule Energizer6 { get; set; }

		[ManyToOne(ColumnName = "Energizer7")]
		[IRDisplayName("Energizer 7")]
		[IRCategory("Energizers")]
		[TypeFilter(typeof(VirtualModule))]
		public VirtualModule Energizer7 { get; set; }

		/// <summary>
		/// Unassigned slots stay null.
		/// </summary>
		[ManyToOne(ColumnName = "Energizer8")]
		[IRDisplayName("Energizer 8")]
		[IRCategory("Energizers")]
		[TypeFilter(typeof(VirtualModule))]
		public VirtualModule Energizer8 { get; set; }
		#endregion
	}
}
