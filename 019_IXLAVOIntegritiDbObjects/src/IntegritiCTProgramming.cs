/*
 * Holds the settings an Integriti comms task is programmed with, and maps them to a database table
 * through ORM attributes. These include a primary server address and port, up to three alternate
 * address and port pairs, four prioritised connection paths, modem options, return-to-path timing
 * and binary encryption values. Preconstructor gives the composed members and byte arrays starting
 * values so they begin non-null. Several properties have no storage of their own. The TimeSpan and
 * hex-string properties only convert to and from the tick and byte-array column properties, so
 * editing either form changes the same stored value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using static IXLAVO.Util.Extensions;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Table, Serializable, TypeId(CommsTask.CommsTaskType.Integriti)]
	public partial class IntegritiCTProgramming : CommsTaskProgramming
	{
		#region Constructors
		public IntegritiCTProgramming()
		{
		}

		/// <summary>
		/// Calls the base setup first, then creates a separate Path instance for each of the four
		/// paths and separate modem objects, so editing one path never changes another. The two
		/// keys start as zero-length arrays rather than null.
		/// </summary>
		protected override void Preconstructor()
		{
			base.Preconstructor();

			Path1 = new Path();
			Path2 = new Path();
			Path3 = new Path();
			Path4 = new Path();

			SiteKey = new byte[0];
			IntegritiId = new byte[0];

			InternalModem = new IModem();
			ExternalModem = new EModem();
		}
		#endregion Constructors

		#region Enums
		/// <summary>
		/// The description converter shows these values by their descriptions, so Pro appears as
		/// "Professional" and Utility as "Utility (Mimic Panel)".
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum ProductEdition
		{
			[IRDescription("(None)")]
			None,

			[IRDescription("Installer")]
			Installer,

			[IRDescription("Professional")]
			Pro,

			[IRDescription("Utility (Mimic Panel)")]
			Utility
		}
		#endregion Enums

		#region Overrides
		/// <summary>
		/// Returns the same task type that the TypeId attribute on the class declares.
		/// </summary>
		public override CommsTask.CommsTaskType Type => CommsTask.CommsTaskType.Integriti;

		#endregion Overrides

		#region Properties

		[IpAddress]
		[IRDisplayName("Primary Server IP Address")]
		[IRDescription("View or Enter the IP Address of the Integriti Server PC.")]
		[IRCategory("Ethernet Connection")]
		[Column]
		public string IPAddress { get; set; }

		/// <summary>
		/// Stored as ushort, so the port is limited to the range 0 to 65535.
		/// </summary>
		[IRDisplayName("TCP Port"), IRDescription("View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed."), IRCategory("Ethernet Connection"), Column]
		public ushort Port { get; set; }

		/// <summary>
		/// Points to a separate DNSName record through the DNSName column instead of storing the
		/// name as text here.
		/// </summary>
		[ManyToOne(ColumnName = "DNSName"), IRDisplayName("DNS Name"), IRDescription("Select required DNS Name.  \r\nDNS Names are programmed separately."), IRCategory("Ethernet Connection"), TypeFilter(typeof(DNSName))]
		public DNSName DnsName { get; set; }

		[IpAddress]
		[IRDisplayName("Alternate Server IP Address 1")]
		[IRDescription("View or Enter the Alternate IP Address of the Integriti Server PC.")]
		[IRCategory("Redundant Ethernet Connection")]
		[Column]
		public string IPAddressAlt1 { get; set; }


		[IRDisplayName("Alternate TCP Port 1"), IRDescription("View or Enter the Server TCP Port Number"), IRCategory("Redundant Ethernet Connection"), Column]
		public ushort PortAlt1 { get; set; }

		[IpAddress]
		[IRDisplayName("Alternate Server IP Address 2")]
		[IRDescription("View or Enter the Alternate IP Address of the Integriti Server PC.")]
		[IRCategory("Redundant Ethernet Connection")]
		[Column]
		public string IPAddressAlt2 { get; set; }


		[IRDisplayName("Alternate TCP Port 2"), IRDescription("View or Enter the Server TCP Port Number"), IRCategory("Redundant Ethernet Connection"), Column]
		public ushort PortAlt2 { get; set; }


		[IpAddress]
		[IRDisplayName("Alternate Server IP Address 3")]
		[IRDescription("View or Enter the Alternate IP Address of the Integriti Server PC.")]
		[IRCategory("Redundant Ethernet Connection")]
		[Column]
		public string IPAddressAlt3 { get; set; }


		[IRDisplayName("Alternate TCP Port 3"), IRDescription("View or Enter the Server TCP Port Number"), IRCategory("Redundant Ethernet Connection"), Column]
		public ushort PortAlt3 { get; set; }



		/// <summary>
		/// The four paths use their own columns and are ordered by priority. Each one is a row of
		/// the nested Path type.
		/// </summary>
		[Composition]
		[ManyToOne(ColumnName = "Path1")]
		[IRDisplayName("Path 1"), IRDescription("Select the primary communications path to be used for communications with Integriti Management Software."), IRCategory("Connectivity Paths")]
		public Path Path1 { get; set; }

		[Composition]
		[ManyToOne(ColumnName = "Path2")]
		[IRDisplayName("Path 2"), IRDescription("Select a secondary communications path to be used for communications with Integriti Management Software."), IRCategory("Connectivity Paths")]
		public Path Path2 { get; set; }

		[Composition]
		[ManyToOne(ColumnName = "Path3")]
		[IRDisplayName("Path 3"), IRDescription("Select a 3rd priority communications path to be used for communications with Integriti Management Software."), IRCategory("Connectivity Paths")]
		public Path Path3 { get; set; }

		[Composition]
		[ManyToOne(ColumnName = "Path4")]
		[IRDisplayName("Path 4"), IRDescription("Select a 4th priority communications path to be used for communications with Integriti Management Software."), IRCategory("Connectivity Paths")]
		public Path Path4 { get; set; }

		[Column]
		[IRDisplayName("Enable Return To Path"), IRDescription("Select to enable Return To Path feature."), IRCategory("Connectivity Paths")]
		[RequiredFirmwareVersion("25.0")]
		public bool EnableReturnToPath { get; set; }

		/// <summary>
		/// This tick count is the value that is persisted. ReturnToPathPollRate reads and writes
		/// it. For example, a 15 minute rate is stored as 9,000,000,000 ticks.
		/// </summary>
		[Column]
		public long ReturnToPathPollRateTicks { get; set; }

		/// <summary>
		/// The editor limits input to 0 through 15,300,000 ms, which is 4 hours 15 minutes. The
		/// setter does not clamp, so code that assigns directly can store any tick count.
		/// </summary>
		[IRDisplayName("Return To Path Poll Rate"), IRDescription("The duration spent waiting between connection attempts."), IRCategory("Connectivity Paths")]
		[RequiredFirmwareVersion("25.0")]
		[TimeEditor(MaximumValueMS = 15300000, MinimumValueMS = 0, EditMask = "hh 'hours' mm 'mins'")]
		public TimeSpan ReturnToPathPollRate
		{
			get { return TimeSpan.FromTicks(ReturnToPathPollRateTicks); }
			set { ReturnToPathPollRateTicks = value.Ticks; }
		}

		[Column]
		public long ReturnToPathUpTimeTicks { get; set; }

		/// <summary>
		/// The editor maximum of 65,535,000 ms equals 18 h 12 min 15 s. As with the poll rate, the
		/// value lives only in ReturnToPathUpTimeTicks.
		/// </summary>
		[IRDisplayName("Return To Path Up Time"), IRDescription("The time to wait after connecting before trying to establish a new connection again."), IRCategory("Connectivity Paths")]
		[RequiredFirmwareVersion("25.0")]
		[TimeEditor(MaximumValueMS = 65535000, MinimumValueMS = 0, EditMask="hh 'hours' mm 'mins' ss 'secs'")]
		public TimeSpan ReturnToPathUpTime
		{
			get { return TimeSpan.FromTicks(ReturnToPathUpTimeTicks); }
			set { ReturnToPathUpTimeTicks = value.Ticks; }
		}

		
		[IRDisplayName("Encryption Type"), IRDescription("The type of encryption (if any) to be used."), IRCategory("Advanced")]
		[Column]
		public EncryptionType EncryptionType { get; set; }
		
		/// <summary>
		/// The column type is set to string explicitly, so the number is stored as text, not as a
		/// numeric value.
		/// </summary>
		[IRDisplayName("Telephone"), IRDescription("Select a Telephone Number as the primary telephone number for modem communication.  "), IRCategory("Modem Connection"), Column(FieldType=System.Data.DbType.String)]
		public string TelephoneNumber { get; set; }

		[ManyToOne(ColumnName = "IModem")]
		[Composition]
		[IRDisplayName("Internal Modem"), IRDescription("Select options for an internal modem to be used."), IRCategory("Modem Connection")]
		public IModem InternalModem { get; set; }

		[ManyToOne(ColumnName = "EModem1")]
		[Composition]
		[IRDisplayName("External Modem"), IRDescription("Select options for an external modem to be used."), IRCategory("Modem Connection")]
		public EModem ExternalModem { get; set; }
	
		[IRDisplayName("Permanent")]
		[IRDescription("If selected, a connection will try to be maintained between the panel and the server.")]
		[Column]
		[IRCategory("Options")]
		public bool Permanent { get; set; }

		[IRDisplayName("Temporary Comms Task")]
		[IRDescription("Select to have the Comms Task erase itself upon completion (disconnecting).")]
		[Column]
		[IRCategory("Options")]
		public bool EraseTask { get; set; }

		/// <summary>
		/// Binary column of length 32 that holds the encryption key bytes. It is edited through
		/// SiteKeyHex.
		/// </summary>
		[Column(FieldType = System.Data.DbType.Binary, FieldLength = 32)]
		public byte[] SiteKey { get; set; }

		[IRDisplayName("Encryption Key"), IRDescription("Enter the 32 characters encryption key in HEXADECIMAL format.")]
		[IRCategory("Advanced")]
		public String SiteKeyHex
		{
			// A null array is converted as an empty one, and a null string is converted as "".
			// Each set replaces the whole array instead of changing it in place.
			get { return HexConverter.ToHex(SiteKey ?? new byte[] { }); }
			set { SiteKey = HexConverter.FromHex(value ?? ""); }
		}

		[IRDisplayName("Product Edition"), IRDescription("The edition of the product used."), IRCategory("Advanced")]
		[Column]
		public ProductEdition Edition { get; set;  }
		
		/// <summary>
		/// Binary column of length 16 that holds the pairing code. It is shown through
		/// IntegritiIdHex.
		/// </summary>
		[Column(FieldType = System.Data.DbType.Binary, FieldLength = 16)]
		public byte[] IntegritiId { get; set; }

		/// <summary>
		/// ReadOnly(true) only affects how the value is shown for editing. The setter still lets
		/// code assign a new hex value, which replaces IntegritiId.
		/// </summary>
		[IRDisplayName("Encryption Pairing Code"), IRDescription("A unique key generated for the connection between the server and the panel."), ReadOnly(true)]
		[IRCategory("Advanced")]
		public String IntegritiIdHex
		{
			get { return HexConverter.ToHex(IntegritiId ?? new byte[] { }); }
			set { IntegritiId = HexConverter.FromHex(value ?? ""); }
		}
		
		/// <summary>
		/// Refers to an Input record through the OnlineInput_ID column instead of copying its data.
		/// </summary>
		[IRDisplayName("Online Input"), IRDescription("Input to alarm when not online")]
		[IRCategory("Options")]
		[ManyToOne(ColumnName = "OnlineInput_ID")]
		public Input OnlineInput { get; set; }

		[IRDisplayName("Serial Channel"), IRDescription("Select the Port that the Controller will use to connect to the software when configured to use 'serial'.")]
		[Column]
		public SerialChannel Channel { get; set; }

		#endregion Properties

		#region Nested classes
		/// <summary>
		/// Each path is its own row in the Path table. The parent record refers to these rows
		/// through its Path1 to Path4 columns.
		/// </summary>
		[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
		[Table(Name="Path")]
		public class Path : DBObject
		{
			/// <summary>
			/// The database assigns ID as an autonumber, so new paths get their key when they are
			/// stored.
			/// </summary>
			[PrimaryKey(GeneratorType=IdentityGeneratorType.DBAutoNumber)]
			public int ID { get; set; }

			[IRDisplayName("Type"), IRDescription("Select the type of connection used."), Column]
			public Controller.ConnectionTypes PathType { get; set; }

			/// <summary>
			/// Call and Answer are independent flags, so a path can allow calling, answering, both
			/// or neither.
			/// </summary>
			[Column, IRDisplayName("Call"), IRDescription("The Panel will call the Management Software Server.")]
			public bool Call { get; set; }

			[IRDisplayName("Answer"), IRDescription("The Panel will Answer calls from the Management Software Server."), Column]
			public bool Answer { get; set; }

			/// <summary>
			/// Returns an empty string for a path whose type is None, so an unused path shows
			/// blank. Any other type is shown by its enum description.
			/// </summary>
			public override string ToString()
			{
				if (this.PathType == Controller.ConnectionTypes.None)
					return string.Empty;

				return EnumDescriptionTypeConverter.GetEnumDescription(PathType);
			}
		}
		#endregion Nested classes
	}
}
