/*
 * Adds to the control module the stored settings for several SkyTunnel server endpoints and a
 * connection password, all grouped under the SkyTunnel category for display. Each slot pairs a
 * reference to a separately programmed DNS name, kept in its own foreign-key column, with a plain
 * IP address string and a TCP port.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region SkyTunnel #1

        /// <summary>
        /// This is a reference to a DNSName object held through the sky_dns_1 column rather than a
        /// text value, and TypeFilter limits the choices to DNSName objects.
        /// </summary>
        [ManyToOne(ColumnName = "sky_dns_1")]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel DNS 1")]
        [IRDescription("Select a DNS Name. \r\nDNS Names are programmed separately.")]
        [TypeFilter(typeof(DNSName))]
        public DNSName SkyDnsName1 { get; set; }

        /// <summary>
        /// Display numbering for addresses and ports starts at 2, so the address and port shown as
        /// "2" sit beside DNS 1, and the same one-higher offset runs through Address 4 and Port 4.
        /// </summary>
        [IpAddress]
        [Column]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel Address 2")]
        [IRDescription("IP Address for SkyTunnel.")]
        public string SkyIPAddress2 { get; set; }

        /// <summary>
        /// As a ushort the port covers 0 to 65535 and reads 0 when never set.
        /// </summary>
        [Column]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel Port 2")]
        [IRDescription("TCP Port Number")]
        public ushort SkyPort2 { get; set; }

        #endregion

        #region SkyTunnel #2

        [ManyToOne(ColumnName = "sky_dns_2")]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel DNS 2")]
        [IRDescription("Select a DNS Name. \r\nDNS Names are programmed separately.")]
        [TypeFilter(typeof(DNSName))]
        public DNSName SkyDnsName2 { get; set; }

        [Column]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel Address 3")]
        [IRDescription("IP Address for SkyTunnel.")]
        [IpAddress]
        public string SkyIPAddress3 { get; set; }

        [Column]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel Port 3")]
        [IRDescription("TCP Port Number")]
        public ushort SkyPort3 { get; set; }

        #endregion

        #region SkyTunnel #3

        [ManyToOne(ColumnName = "sky_dns_3")]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel DNS 3")]
        [IRDescription("Select a DNS Name. \r\nDNS Names are programmed separately.")]
        [TypeFilter(typeof(DNSName))]
        public DNSName SkyDnsName3 { get; set; }

        [Column]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel Address 4")]
        [IRDescription("IP Address for SkyTunnel.")]
        [IpAddress]
        public string SkyIPAddress4 { get; set; }

        [Column]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel Port 4")]
        [IRDescription("TCP Port Number")]
        public ushort SkyPort4 { get; set; }

        #endregion

        #region SkyTunnel #4

        [ManyToOne(ColumnName = "sky_dns_4")]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel DNS 4")]
        [IRDescription("Select a DNS Name. \r\nDNS Names are programmed separately.")]
        [TypeFilter(typeof(DNSName))]
        public DNSName SkyDnsName4 { get; set; }

        /// <summary>
        /// The fourth DNS slot has no address or port beside it, and the password is a plain string
        /// column whose 8-character length is stated as guidance in the description.
        /// </summary>
        [Column]
        [IRCategory("SkyTunnel"), IRDisplayName("SkyTunnel Password")]
        [IRDescription("Specify the password to use for SkyTunnel connections to this Controller. This should be exactly 8 characters long.")]
        public string SkyTunnelPassword { get; set; }

        #endregion
    }
}
