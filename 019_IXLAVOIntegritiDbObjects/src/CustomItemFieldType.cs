/*
 * Declares two enums: CustomItemFieldType, field kinds numbered 0 to 4 with IRDescription labels,
 * and CustomValueType, unlabelled value kinds numbered 0 to 10.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CustomItemFieldType
    {
        [IRDescription("Text")] Text = 0,
        [IRDescription("Integer")] Integer = 1,
        [IRDescription("Decimal")] Decimal = 2,
        [IRDescription("Date and Time")] DateTime = 3,
        [IRDescription("Check Box")] Boolean = 4,
    }
    public enum CustomValueType : int
    {
        /// <summary>
        /// Each value is set explicitly, so reordering these members does not renumber them.
        /// </summary>
        Basic = 0, Image = 1, Double = 2, Long = 3, String = 4, Guid = 5, DateTimeOffset = 6, DateTime = 7, IndexedString = 8, Boolean = 9, EntityLink = 10,
    }
}
