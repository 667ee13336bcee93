/*
 * Declares alert groups as an ORM-mapped table entity with a 64-bit primary key.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    [Table]
    [EntityDisplayName("Alert Group", "Alert Groups")]
    public class AlertGroup: IntegritiObject
    {
        /// <summary>
        /// Key values come from the database's auto-number generator.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public Int64 ID { get; set; }
    }
}
