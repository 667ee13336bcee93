namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using System;
    using System.Threading.Tasks;
    using IXLAVO.Util;
    using System.ComponentModel;
    using PostSharp;

    /// <summary>
    /// Alarm reporting Comms Task programming.
    /// </summary>
    public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        /// <summary>
        /// All path fault input.
        /// </summary>
        [Description("Input for all path fault")]
        public Input Group6AllPathFaultInput { get; set; }

        /// <summary>
        /// Single path fault input.
        /// </summary>
        [Description("Input for single path fault")]
        public Input Group6SinglePathFaultInput { get; set; }

        /// <summary>
        /// Gets or sets the Group 6 verify group number.
        /// </summary>
        [Description("Verify group number for Group 6 inputs to report as")]
        [Minimum(minimum: 1, reason: "The Verify Group number cannot be less than 1")]
        [Maximum(maximum: 15, reason: "The Verify Group number cannot be greater than 15")]
        public byte Group6VerifyGroup { get; set; }

        /// <summary>
        /// All path fault input.
        /// </summary>
        [Description("Input for all path fault")]
        public Input Group7AllPathFaultInput { get; set; }

        /// <summary>
        /// Single path fault input.
        /// </summary>
        [Description("Input for single path fault")]
        public Input Group7SinglePathFaultInput { get; set; }

        /// <summary>
        /// Gets or sets the Group 7 verify group number.
        /// </summary>
        [Description("Verify group number for Group 7 inputs to report as")]
        [Minimum(minimum: 1, reason: "The Verify Group number cannot be less than 1")]
        [Maximum(maximum: 15, reason: "The Verify Group number cannot be greater than 15")]
        public byte Group7VerifyGroup { get; set; }

        /// <summary>
        /// All path fault input.
        /// </summary>
        [Description("Input for all path fault")]
        public Input Group8AllPathFaultInput { get; set; }

        /// <summary>
        /// Single path fault input.
        /// </summary>
        [Description("Input for single path fault")]
        public Input Group8SinglePathFaultInput { get; set; }

        /// <summary>
        /// Gets or sets the Group 8 verify group number.
        /// </summary>
        [Description("Verify group number for Group 8 inputs to report as")]
        [Minimum(minimum: 1, reason: "The Verify Group number cannot be less than 1")]
        [Maximum(maximum: 15, reason: "The Verify Group number cannot be greater than 15")]
        public byte Group8VerifyGroup { get; set; }

        /// <summary>
        /// Gets or sets the SIA IP Address.
        /// </summary>    
        [Description("SIA IP Address/DNS name.")]
        [IPV4Address(reason: "SIA IP Address should be a valid Ipv4 address or DNS name.")]
        public string SIAIPAddress { get; set; }
     
        /// <summary>
        /// Gets or sets the SIA IP Port.
        /// </summary>   
        [Description("SIA IP Port to use. Should be a number between 1024 and 65535.")]
        [Minimum(1024)]
        [Maximum(65535)]
        public ushort SIAIPPort { get; set; }

        /// <summary>
        /// SIA IP DNS name.
        /// </summary>    
        [Description("DNS name to use as destination for SIA IP messages.")]
        [DNSName("The SIA IP DNS name cannot be empty")]
        [MaxLength(maxLength: 254)]
        public DNSName SIAIPDnsName { get; set; }

        /// <summary>
        /// Gets or sets the SIA IP Protocol.
        /// </summary>  
        [Description("SIA IP protocol to use.")]
        [OneOf(CommsTask.SiaIpInternetProtocol.TCPIP, CommsTask.SiaIpInternetProtocol.UDPIP)]
        public CommsTask.SiaIpInternetProtocol SIAIPReportingProtocol { get; set; }

        /// <summary>
        /// Gets or sets the SIA IP Address.
        /// </summary>   
        [Description("SIA IP Address/DNS name 2.")]
        [IPV4Address(reason: "SIA IP Address should be a valid Ipv4 address or DNS name.")]
        public string SIAIPAddress2 { get; set; }
    }
}
