/*
 * Maps one row of RefKeywordDevice, which links a navigation group number to a device Guid. The
 * two indexes list the same pair of columns in both orders, so a lookup can start from either
 * side.
 */
using System;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Table(Name = "RefKeywordDevice"),
    Index("IX_RefKwDev_Nav_Dev", false, "NavigationGroupID", "DeviceID"),
    Index("IX_RefKwDev_Dev_Nav", false, "DeviceID", "NavigationGroupID")]
    public class KeywordDeviceReference : IXLAVO.ORM.DBObject
    {
        public KeywordDeviceReference()
        {
            // Each new instance gets its own random key before anything is saved.
            ID = Guid.NewGuid();
        }

        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBUniqueIdentifier)]
        public Guid ID { get; set; }

        [Column(ColumnName = "NavigationGroup_ID")]
        public int NavigationGroupID { get; set; }

        [Column(ColumnName = "Device_ID")]
        public Guid DeviceID { get; set; }

    }
}
