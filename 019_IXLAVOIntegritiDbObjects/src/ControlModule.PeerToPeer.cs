using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Database object that represents a single controller
	/// </summary>
	public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
	{
		/// <summary>
		/// The Ethernet LAN Encryption Key as hex bytes
		/// </summary>
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public string EthernetLANKeyHexBytes { get; set; }
		
		/// <summary>
		/// Reading the key returns '********' when a key is set, writing the string stores it as the key
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		[IRDescription("Encryption Key used for communication with an Ethernet LAN Bridge")][System.ComponentModel.PasswordPropertyText(true)][IRDisplayName("Ethernet LAN Encryption Key")]
		[IRCategory("Ethernet LAN Options")]public string EthernetLANEncryptionKey
		{
			// The getter never returns the stored key, so a property grid or binding only ever
			// sees the mask; the real value stays in EthernetLANKeyHexBytes.
			get
				{
					// Null and empty both mean no key is set and show as blank, so the mask
					// appears only when at least one character is stored.
					if (EthernetLANKeyHexBytes == null || EthernetLANKeyHexBytes.Length == 0)
					{
						// An empty string rather than null keeps the display blank without handing
						// null to bound controls.
						return "";
					}
					// The mask is fixed at eight characters whatever the key length, so its length
					// reveals nothing about the stored key.
					return "********";
				}
			
			// Writing goes straight to EthernetLANKeyHexBytes with no check or conversion;
			// whatever string the caller passes, including null, is stored as is and later read
			// back only as the mask.
			set
				{
					// Reading this property back after a set yields "********", not the assigned
					// value, so a read-modify-write through this property would store the mask
					// itself as the key.
					EthernetLANKeyHexBytes = value;
				}
		}
		/// <summary>
		/// The peer to peer multicast IP address
		/// </summary>
		[IpAddress]
		[IRDisplayName("Multicast IP Address")]
		[IRCategory("Peer-to-Peer")]
		[IRDescription("This is the address that peer to peer messages will be multicast to.")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public string IPAddress { get; set; }
		/// <summary>
		/// The peer to peer port
		/// </summary>
		[IRDisplayName("Port")]
		[IRCategory("Peer-to-Peer")]
		[IRDescription("This is the port that peer to peer messages will be multicast to.")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public int Port { get; set; } 
		/// <summary>
		/// The peer to peer encryption key
		/// </summary>
		[IRCategory("Peer-to-Peer")]
		[IRDescription("All controllers in the system must use the same peer to peer encryption key.")]
		[IRDisplayName("Encryption Key")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public string EncryptionKey { get; set; }
		/// <summary>
		/// Peer To Peer Time Window in seconds
		/// </summary>
		[IRDescription("The number of seconds of difference allowed for timestamps")]
		[IRDisplayName("Time Window (secs)")]
		[IRCategory("Peer-to-Peer")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public ushort PeerToPeerTimeWindowSeconds { get; set; } 
		/// <summary>
		/// Peering id used for identify controllers on the peer 2 peer system.
		/// </summary>
		[IRDescription("This number uniquely identifies controllers in the peer to peer system.")]
		[IRDisplayName("Peer-to-Peer ID")]
		[IRCategory("Peer-to-Peer")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public ushort PeerToPeerID { get; set; } 
		/// <summary>
		/// When a user is a Global User (not in any region) and they are reported this value is added to the users user number.
		/// </summary>
		[IRCategory("General Behaviour")]
		[IRDisplayName("Global User Reporting Offset")]
		[IRDescription("This setting only effects controllers that are in a 'partition'\nWhen reporting global users (users not in a partition) over CID, IRFAST or SIA this number is added to their user number.\nAn offset of zero will report all Global Users with the MAXIMUM report number.")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public ushort ReportingOffset { get; set; } 
		/// <summary>
		/// Receive Alarms
		/// </summary>
		[IRDisplayName("Receive Alarms")]
		[IRCategory("Peer-to-Peer")]
		[IRDescription("Receive alarms from other panels")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public bool Rx_alarms { get; set; }
		/// <summary>
		/// Receive Foreign
		/// </summary>
		[IRDisplayName("Receive State")]
		[IRCategory("Peer-to-Peer")]
		[IRDescription("Receive the state of foreign entities")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public bool Rx_foreign { get; set; }
		/// <summary>
		/// Tx Foreign
		/// </summary>
		[IRDisplayName("Send State")]
		[IRCategory("Peer-to-Peer")]
		[IRDescription("Transmit the state of foreign entities")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public bool TX_foreign { get; set; }
		/// <summary>
		/// Tx user locations
		/// </summary>
		[IRDisplayName("Locations")]
		[IRCategory("Peer-to-Peer")]
		[IRDescription("When checked, User locations will be sent to linked controllers")]
		[IXLAVO.ORM.Mapping.ColumnAttribute()]
		public bool Locations { get; set; }
	}
}
