/*
 * Maps rows of the VExtractAuditCardAssignments table with DDL checking turned off, exposing only
 * a database-generated long ID.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Table(NoDDLChecking = true, Name = "VExtractAuditCardAssignments")]
    public class VExtractAuditCardAssignments : DBObject
    {
        #region Properties

        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        #endregion

    }
}
