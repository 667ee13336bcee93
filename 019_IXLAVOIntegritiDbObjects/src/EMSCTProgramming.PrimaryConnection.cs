/*
 * Adds stored settings to a partial comms task programming class: lift IP options, a user-name
 * prefix, and the primary Ethernet connection. Each property carries display name, category and
 * description attributes for an editor, plus mapping attributes that tie it to a column, a
 * reference column or a link table. Nothing here computes anything; values are only read and
 * written through the properties.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        #region Veldadex System Programming

        /// <summary>
        /// Stored as a plain column and hidden in the grid; the firmware attribute ties this
        /// setting to version 24.0 or later.
        /// </summary>
        [IRDisplayName("Veldadex Source Control")]
        [IRCategory("Veldadex IP Options")]
        [IRDescription("Enable separate source & destination control for Veldadex IP")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [RequiredFirmwareVersion("24.0")]
        [Column]
        public bool VeldadexSourceControl { get; set; }

        /// <summary>
        /// Stored as a reference through OfflineLiftGroup_ID, not as a value column; per its
        /// description, the two floor masks below are read against this group.
        /// </summary>
        [IRDisplayName("Offline Lift Group")]
        [IRCategory("Veldadex IP Options")]
        [IRDescription("This lift group is used for the mapping of the above two offline masks")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [ManyToOne(ColumnName = "OfflineLiftGroup_ID")]
        public LiftGroup OfflineLiftGroup { get; set; }

        /// <summary>
        /// Each mask has its own link table keyed by EMSCTProgramming_ID, so one floor can be in
        /// the car panel mask and not in the destination panel mask.
        /// </summary>
        [IRDisplayName("Car Panel Offline Mask")]
        [IRCategory("Veldadex IP Options")]
        [IRDescription("Floors in this list will be desecured when comms is lost with the Veldadex IP system. This mask affects Car Panels only")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [ManyToMany("RefFloors_OCP", LocalColumnName = "EMSCTProgramming_ID")]
        public List<LiftFloor> OfflineCarPanels { get; set; }

        [IRDisplayName("Destination Panel Offline Mask")]
        [IRCategory("Veldadex IP Options")]
        [IRDescription("Floors in this list will be desecured when comms is lost with the Veldadex IP system. This mask affects Destination Panels only")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [ManyToMany("RefFloors_ODP", LocalColumnName = "EMSCTProgramming_ID")]
        public List<LiftFloor> OfflineDestinationPanels { get; set; }

        #endregion

        #region Schindler Options

        [IRDisplayName("User Prefix")]
        [IRCategory("Schindler Options")]
        [IRDescription("Prefix to add when sending user names to the Schindler system (16 characters)")]
        [Column]
        public string UserPrefix { get; set; }

        #endregion

        #region Primary Ethernet Connection
        /// <summary>
        /// Kept as text, not as a numeric address; the IpAddress attribute marks it as an address
        /// field.
        /// </summary>
        [IRDisplayName("Primary Server IP Address")]
        [IRCategory("Primary Ethernet Connection")]
        [IRDescription("View or Enter the IP Address of the Server PC.")]
        [IpAddress]
        [Column]
        public string PrimaryIPAddress { get; set; }
        /// <summary>
        /// As a ushort it spans 0 to 65535, and with no initializer it starts at 0 on a new object.
        /// </summary>
        [IRDisplayName("Primary TCP Port")]
        [IRCategory("Primary Ethernet Connection")]
        [IRDescription("View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed.")]
        [Column]
        public ushort PrimaryPort { get; set; }
        /// <summary>
        /// Stored through the DNSName column; TypeFilter limits the choices to DNSName objects.
        /// </summary>
        [IRDisplayName("Primary DNS Name")]
        [IRCategory("Primary Ethernet Connection")]
        [IRDescription("Select required DNS Name. \r\nDNS Names are programmed separately.")]
        [TypeFilter(typeof(DNSName))]
        [Visibility(VisLevel.Hidden)]
        [ManyToOne(ColumnName = "DNSName")]
        public DNSName PrimaryDnsName { get; set; }

        [IRDisplayName("Primary TCP Mode")]
        [IRCategory("Primary Ethernet Connection")]
        [IRDescription("Determines whether to run as a Server, a Client, or Neither.")]
        [Column]
        [Visibility(VisLevel.Hidden)]
        public TcpMode PrimaryTcpMode { get; set; }

        /// <summary>
        /// A byte, so the retry count ranges from 0 to 255.
        /// </summary>
        [IRDisplayName("Primary Retries")]
        [IRCategory("Primary Ethernet Connection")]
        [IRDescription("The number of times to retry connecting upon failing to connect before it disconnects. (Only applicable for Client 'TCP Mode')")]
        [Column]
        [Visibility(VisLevel.Hidden)]
        public byte PrimaryRetries { get; set; }

        /// <summary>
        /// Has no display attributes, unlike the other settings here, and stays a raw long; this
        /// class converts it to no other unit.
        /// </summary>
        [Column]
        public long PrimaryConnectionTimeoutTicks { get; set; }
        #endregion
    }
}
