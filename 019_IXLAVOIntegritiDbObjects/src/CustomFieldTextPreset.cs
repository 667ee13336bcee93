using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// One preset value offered by a custom field's editor; DisplayText, when set, is shown in place of Value.
    /// </summary>
    [Table]
    public class CustomFieldTextPreset : DBObject
    {
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        [Column]
        public string Value { get; set; }

        [Column]
        public string DisplayText { get; set; }
    }
}
