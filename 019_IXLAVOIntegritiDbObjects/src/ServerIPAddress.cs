/*
 * Maps one IP address record to a server instance through ORM attributes, giving every new object
 * a fresh Guid key. The host name is not stored; it is read from the linked instance, and ToString
 * joins the host name and the address when an instance is set.
 */
using System;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class ServerIPAddress : DBObject, INonPermissionableEditableObject
    {
        public ServerIPAddress()
        {
            ID = Guid.NewGuid();
        }

        /// <summary>
        /// Chaining to this() assigns the Guid key before the instance and address are set.
        /// </summary>
        public ServerIPAddress(ServerInstance serverInstance, string ipAddress)
            : this()
        {
            ServerInstance = serverInstance;
            IPAddress = ipAddress;
        }

        [PrimaryKey]
        public Guid ID { get; set; }

        [IRCategory("Server")]
        [IRDisplayName("Server Instance")]
        [ManyToOne(CascadeUpdate = CascadeType.Cascade , CascadeDelete = CascadeType.Cascade)]       
        public ServerInstance ServerInstance { get; set; } 

        [Column]
        [IRCategory("Addresses")]
        [IRDisplayName("IP Address")]
        public string IPAddress { get; set; }

        [IRCategory("Addresses")]
        [IRDisplayName("Host Name")]
        public string ServerName
        {
            get
            {
                // Returns null when no instance is linked, rather than throwing.
                if (ServerInstance == null)
                    return null;
                return ServerInstance.HostName;
            }
        }

        public override string ToString()
        {
            if (ServerInstance != null)
                return $"{ServerInstance.HostName} - {IPAddress}";
            
            // With no instance, falls back to the address alone, or to the base ToString when the
            // address is also null.
            return IPAddress?.ToString() ?? base.ToString();                     
        }
    }
}
