namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The value is stored under the key "Group8AllPathInput" while the column is
        /// "Group8AllPathInput_ID" and the property name adds "Fault"; GetValue and SetValue must
        /// use the same key, so renaming the property must not change that string. The getter casts
        /// straight to Input, so a stored value of any other type throws InvalidCastException.
        /// </summary>
        [IRCategory("EN50131 Config")]
        [Display(GroupName = "EN50131 Config/Group 8/")]
        [IRDescription("Set the Input to be used in the case of an all path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
        [IRDisplayName("All Path Fault Input")]
        [ManyToOne(ColumnName = "Group8AllPathInput_ID")]
        public Input Group8AllPathFaultInput { get { return (Input)this.GetValue("Group8AllPathInput"); } set { this.SetValue(value, "Group8AllPathInput"); } }

        /// <summary>
        /// This follows the same pattern as the all-path input: the store key
        /// "Group8SinglePathInput" differs from both the property name and the column name. Both
        /// fault inputs sit under the "EN50131 Config/Group 8/" display group, and the description
        /// marks each as required for this group to be valid.
        /// </summary>
        [IRCategory("EN50131 Config")]
        [Display(GroupName = "EN50131 Config/Group 8/")]
        [IRDescription("Set the Input to be used in the case of a single path fault (for review, not physical input)\r\nMust be configured for this EN Group to be valid")]
        [IRDisplayName("Single Path Fault Input")]
        [ManyToOne(ColumnName = "Group8SinglePathInput_ID")]
        public Input Group8SinglePathFaultInput { get { return (Input)this.GetValue("Group8SinglePathInput"); } set { this.SetValue(value, "Group8SinglePathInput"); } }

        /// <summary>
        /// Gets or sets the SIA ip address.
        /// </summary>
        /// <value>
        /// The ip address.
        /// </value>
        [RequiredFirmwareVersion("23.1")]
        [Column]
        [IRCategory("Config")]
        [IRDescription("The IP address of the primary central station receiver")]
        [IRDisplayName("Primary Receiver IP Address")]
        [IpAddress]
        public string SIAIPAddress { get { return (string)this.GetValue("SIAIPAddress"); } set { this.SetValue(value, "SIAIPAddress"); } }

        /// <summary>
        /// Gets or sets the SIA ip port.
        /// </summary>
        /// <value>
        /// The ip port.
        /// </value>
        [RequiredFirmwareVersion("23.1")]
        [Column]
        [IRCategory("Config")]
        [IRDescription("The central station receiver port to connect to")]
        [IRDisplayName("Primary Receiver Port")]
        public ushort SIAIPPort { get { return (ushort)this.GetValue("SIAIPPort"); } set { this.SetValue(value, "SIAIPPort"); } }

        /// <summary>
        /// Gets or sets the SIA ip dns.
        /// </summary>
        /// <value>
        /// The ip dns.
        /// </value>
        [RequiredFirmwareVersion("23.1")]
        [ManyToOne(ColumnName = "SIAIPDNSName")]
        [TypeFilter(typeof(DNSName))]
        [IRCategory("Config")]
        [IRDescription("The domain name of the central station receiver to use for a DNS lookup. Note: Installation will no longer be compliant with SIA IP Reporting(UDP / TCP - 2021) if this option is used \r\nDNS Names are programmed separately")]
        [IRDisplayName("Primary Domain Name")]
        public DNSName SIAIPDnsName { get { return (DNSName)this.GetValue("SIAIPDNSName"); } set { this.SetValue(value, "SIAIPDNSName"); } }

        /// <summary>
        /// Gets or sets the type of the sia report type IP.
        /// </summary>
        /// <value>
        /// The type of the sia report type IP.
        /// </value>
        [RequiredFirmwareVersion("23.1")]
        [Column]
        [IRCategory("Config")]
        [IRDescription("The layer 4 protocol to use to connect to the central station receiver")]
        [IRDisplayName("Primary SIA Protocol")]
        public CommsTask.SiaIpInternetProtocol SIAIPReportingProtocol { get { return (CommsTask.SiaIpInternetProtocol)this.GetValue("SIAIPReportingProtocol"); } set { this.SetValue(value, "SIAIPReportingProtocol"); } }

        /// <summary>
        /// Gets or sets the SIA ip address.
        /// </summary>
        /// <value>
        /// The ip address.
        /// </value>
        [RequiredFirmwareVersion("23.1")]
        [Column]
        [IRCategory("Config")]
        [IRDescription("The IP address of the secondary central station receiver")]
        [IRDisplayName("Secondary Receiver IP Address")]
        [IpAddress]
        public string SIAIPAddress2 { get { return (string)this.GetValue("SIAIPAddress2"); } set { this.SetValue(value, "SIAIPAddress2"); } }

        /// <summary>
        /// Gets or sets the SIA ip port.
        /// </summary>
        /// <value>
        /// The ip port.
        /// </value>
        [RequiredFirmwareVersion("23.1")]
        [Column]
        [IRCategory("Config")]
        [IRDescription("The secondary central station receiver port to connect to")]
        [IRDisplayName("Secondary Receiver Port")]
        public ushort SIAIPPort2 { get { return (ushort)this.GetValue("SIAIPPort2"); } set { this.SetValue(value, "SIAIPPort2"); } }

        /// <summary>
        /// Gets or sets the SIA ip dns 2.
        /// </summary>
        /// <value>
        /// The ip dns 2.
        /// </value>
        [RequiredFirmwareVersion("23.1")]
        [ManyToOne(ColumnName = "SIAIPBackupDNSName")]
        [TypeFilter(typeof(DNSName))]
        [IRCategory("Config")]
        [IRDescription("The domain name of the secondary central station receiver to use for a DNS lookup. Note: Installation will no longer be compliant with SIA IP Reporting(UDP / TCP - 2021) if this option is used \r\nDNS Names are programmed separately")]
        [IRDisplayName("Secondary Domain Name")]
        public DNSName SIAIPDnsName2 { get { return (DNSName)this.GetValue("SIAIPBackupDNSName"); } set { this.SetValue(value, "SIAIPBackupDNSName"); } }

        /// <summary>
        /// Gets or sets the type of the sia report type IP.
        /// </summary>
        /// <value>
        /// The type of the sia report type IP.
        /// </value>
        [RequiredFirmwareVersion("23.1")]
        [Column]
        [IRCategory("Config")]
        [IRDescription("The layer 4 protocol to use to connect to the secondary central station receiver")]
        [IRDisplayName("Secondary SIA Protocol")]
        public CommsTask.SiaIpInternetProtocol SIAIPReportingProtocol2 { get { return (CommsTask.SiaIpInternetProtocol)this.GetValue("SIAIPReportingProtocol2"); } set { this.SetValue(value, "SIAIPReportingProtocol2"); } }
    }
}
