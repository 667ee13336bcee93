/*
 * Holds the stored network settings of one controller network interface: a local address, subnet
 * mask, gateway, a DHCP switch, and primary and backup DNS servers. The attributes on each
 * property mark it as a stored column, give its display name and help text, and place it in an "IP
 * Address" or "DNS Settings" group. The addresses are plain strings tagged with IpAddress.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[TableAttribute, TypeIdAttribute(EntityType.NetworkInterface),
		EntityDisplayName("Network Interface", "Network Interfaces")]
	public partial class NetworkInterface : ControllerEntity
	{
		#region Constructors

		/// <summary>
		/// Passes the owning controller and the interface number to ControllerEntity. The address
		/// strings start null and UseDHCP starts false.
		/// </summary>
		public NetworkInterface(Controller controller, int number)
			: base(controller, number)
		{
		}

		/// <summary>
		/// Sets no fields of its own, so every property keeps its default until assigned.
		/// </summary>
		public NetworkInterface()
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Returns the same value that the TypeIdAttribute on the class names, so the two agree.
		/// </summary>
		protected override EntityType EntityType { get { return EntityType.NetworkInterface; } }

		/// <summary>
		/// By its help text, this field applies only to static addressing, that is, when UseDHCP is
		/// false.
		/// </summary>
		[IRDisplayName("Local IP Address")]
		[IRDescription("The static IP Address of the local machine (if needed). \r\nOnly use this field for statically assigned IP addresses. \r\nIf you do not know the correct value for this field, see the person responsible for IT infrastructure at the installation.")]
		[IRCategory("IP Address")]
		[ColumnAttribute, IpAddress, Visibility(VisLevel.Default_WithAutoExpand)]
		public string LocalIpAddress { get; set; }

		[IRDisplayName("Subnet Mask")]
		[IRDescription("The Subnet Mask used by this Network Interface. \r\nOnly use this field for statically assigned IP addresses. \r\nIf you do not know the correct value for this field, see the person responsible for IT infrastructure at the installation.")]
		[ColumnAttribute, IpAddress]
		[IRCategory("IP Address")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		public string SubnetMask { get; set; }

		[IRDisplayName("Gateway Address")]
		[IRDescription("The Gateway Address used by this Network Interface. \r\nOnly use this field for statically assigned IP addresses. \r\nIf you do not know the correct value for this field, see the person responsible for IT infrastructure at the installation.")]
		[ColumnAttribute, IpAddress]
		[IRCategory("IP Address")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		public string GatewayAddress { get; set; }

		/// <summary>
		/// Defaults to false on both constructors, so a new interface uses the static fields above
		/// until this is set.
		/// </summary>
		[IRDisplayName("Use DHCP")]
		[IRDescription("Select to use DHCP protocol. Deselect to use the static IP address settings defined above. \r\nIf you do not know the correct value for this field, see the person responsible for IT infrastructure at the installation.")]
		[IRCategory("IP Address")]
		[ColumnAttribute]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		public bool UseDHCP { get; set; }

		/// <summary>
		/// The DNS fields sit in their own group, and their help text does not tie them to the DHCP
		/// switch.
		/// </summary>
		[IRDisplayName("Primary DNS")]
		[IRDescription("Select the primary DNS to be used by this Network Interface. \r\nIf you do not know the correct value for this field, see the person responsible for IT infrastructure at the installation.")]
		[IRCategory("DNS Settings")]
		[ColumnAttribute, IpAddress]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		public string PrimaryDNS { get; set; }

		[IRDisplayName("Backup DNS")]
		[IRDescription("Select the backup DNS to be used by this Network Interface. \r\nIf you do not know the correct value for this field, see the person responsible for IT infrastructure at the installation.")]
		[IRCategory("DNS Settings")]
		[ColumnAttribute, IpAddress]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		public string BackupDNS { get; set; }

		#endregion Properties
	}
}
