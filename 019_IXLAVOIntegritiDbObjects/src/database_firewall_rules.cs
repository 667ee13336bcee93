using IXLAVO.ORM.Mapping;
using System.Security.Principal;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// NoDDLChecking is set, so the mapping does not check this class against the table's DDL; a
    /// column mismatch only shows when rows are read or written.
    /// </summary>
    [Table(NoDDLChecking = true, Name = "database_firewall_rules")]
    public class database_firewall_rules : IXLAVO.ORM.DBObject
    {
        /// <summary>
        /// The unique identifier for the database firewall rule.
        /// </summary>
        [PrimaryKey]
        public long ID { get; set; }
        /// <summary>
        /// The user-friendly name for the database firewall rule.
        /// </summary>
        public string Name { get; set; }
    }
}
