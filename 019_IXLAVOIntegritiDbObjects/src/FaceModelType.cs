/*
 * Face model slots with explicit values: Primary is 0, and Alternate1 to Alternate5 run from 32 to
 * 36, leaving a gap from 1 to 31 with no member.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum FaceModelType
    {
        [IRDescription("Primary")]Primary = 0,
        [IRDescription("Alternate 1")] Alternate1 = 32,
        [IRDescription("Alternate 2")] Alternate2 = 33,
        [IRDescription("Alternate 3")] Alternate3 = 34,
        [IRDescription("Alternate 4")] Alternate4 = 35,
        [IRDescription("Alternate 5")] Alternate5 = 36,
    }
}
