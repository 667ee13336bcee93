/*
 * Audit change kinds, each tagged with IRDescription text and converted through
 * EnumDescriptionTypeConverter; None is the zero default.
 */
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.ORM
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum AuditChangeType
    {
        [IRDescription("(None)")]
        None = 0,
        [IRDescription("Create")]
        Create = 1,
        [IRDescription("Update")]
        Update = 2,
        [IRDescription("Delete")]
        Delete = 3,
    }
}
