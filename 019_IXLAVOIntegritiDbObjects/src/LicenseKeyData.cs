using IXLAVO.ORM.Mapping;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects;

#region Tables
[Table]
public class LicenseKeyData : DBObject
{
    #region Public Properties
    /// <summary>
    /// The ID is an integer identity generated on insert.
    /// </summary>
    [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
    public int ID { get; set; }

    [Column]
    public LicenseKeyType KeyType { get; set; }

    [Column]
    public string SerialNumber { get; set; }

    /// <summary>
    /// Column is declared binary with a field length of 128, so key data longer than 128 bytes will
    /// not fit the mapped column.
    /// </summary>
    [Column(FieldType = System.Data.DbType.Binary, FieldLength = 128)]
    public byte[] KeyData { get; set; }

    [Column]
    public bool Disabled { get; set; }

    /// <summary>
    /// The key counts only as a trial licence (LicenseManager2 skips it when it decodes to
    /// anything else).
    /// </summary>
    [Column]
    public bool AllowTrial { get; set; }
    #endregion
}
#endregion
