/*
 * Maps one client session to a database row: its site, server, operator, seat and application
 * types, timing and network details. Related entities are linked through the Site_ID,
 * ServerInstance_ID and Operator_ID foreign key columns. Before each save, validation fills in a
 * missing site. The nested seat-type enum carries a display label on each member.
 */
using System;
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents a connection to the Integriti database
    /// </summary>
    [Serializable]
    [Table]
    [EntityDisplayName("Client Connection", "Client Connections")]
    public class ClientConnection : DBObject, IPermissionableObject
    {
        public ClientConnection()
        {
        }

        /// <summary>
        /// The session id becomes the primary key, so each session maps to exactly one row.
        /// </summary>
        public ClientConnection(Guid sessionId)
        {
            ID = sessionId;
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// Site is the only relation here marked DelayLoad(false) and the only one with a
        /// Visibility attribute.
        /// </summary>
        [DelayLoad(false)]
        [ManyToOne(ColumnName = "Site_ID")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        [IRDisplayName("Site")]
        public SiteKeyword Site { get; set; }

        [Column]
        [IRDisplayName("Application Type")]
        public ClientApplicationType ApplicationType { get; set; }

        [Column]
        [IRDisplayName("Client Seat Type")]
        public ClientSeatType SeatType { get; set; }

        [Column]
        [IRDisplayName("Connection Time")]
        public DateTimeOffset StartTime { get; set; }

        ///the last time we received a message from this client
        [Column]
        [IRDisplayName("Last Activity")]
        public DateTimeOffset LastActivity { get; set; }

        [IRDescription("Client bandwidth for non-web clients from the server's perspective (updated once per minute)")]
        [IRDisplayName("Bandwidth Summary")]
        [Column]
        public string BandwidthSummary { get; set; }


        [Column]
        [IRDisplayName("IP Address")]
        public string IPAddress { get; set; }
        [Column]
        [IRDisplayName("Host Name")]
        public string HostName { get; set; }

        /// <summary>
        /// Stored as a binary column of length 128.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Binary, FieldLength = 128)]
        public byte[] MachineHash { get; set; }

        [ManyToOne(ColumnName = "ServerInstance_ID")]
        [IRDisplayName("Server")]
        public ServerInstance Server { get; set; }

        [IRDisplayName("Operator")]
        [ManyToOne(ColumnName = "Operator_ID")]
        public Operator LoggedInOperator { get; set; }

        /// <summary>
        /// Base validation runs first, and only then is a missing site filled in.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            // A null site is swapped for NavigationGroup.DummySite with argument 1, so a
            // connection is never saved without a site.
            if (Site == null)
            {
                Site = NavigationGroup.DummySite<SiteKeyword>(1);
            }
        }

        /// <summary>
        /// The type converter is paired with the IRDescription label on each member.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ClientSeatType
        {
            [IRDescription("[Un-Authorized]")]
            Unauthorized,
            [IRDescription("Local Server")]
            LocalConnection,
            [IRDescription("Reserved for Workstation")]
            Workstation,
            [IRDescription("Reserved for Operator")]
            Operator,
            [IRDescription("Floating")]
            Floating,
            [IRDescription("Floating (Web Seat)")]
            WebFloating,
            // A connection that holds no seat (server-side configuration and database clients);
            // the seat pool never assigns one (ClientSeatUsage.CouldUse).
            [IRDescription("No Seat Required")]
            NonSeatHolder
        }

        /// <summary>
        /// Only Workstation and Operator are listed, matching their "Reserved for" labels; the
        /// Floating types are left out.
        /// </summary>
        public static ClientSeatType[] ReservedSeatTypes = { ClientSeatType.Workstation, ClientSeatType.Operator };
    }
}
