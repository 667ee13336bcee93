/*
 * Four evidence content kinds, Binary = 0 to Document = 3, so Binary is the default of an unset
 * value.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum EvidenceType
    {
        [IRDescription("Binary")] Binary,
        [IRDescription("Image")] Image,
        [IRDescription("Video")] Video,
        [IRDescription("Document")] Document,
    }
}
