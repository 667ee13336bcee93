/*
 * Lists five function modes, each tagged with a readable label for the attached description type
 * converter to use instead of the member name.
 */
using System.ComponentModel;
using Support;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace TorreNo
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DormakabaTimeProFunction
    {
        [IRDescription("Standard")]
        Standard,
        [IRDescription("Office")]
        Office,
        [IRDescription("Office Individual")]
        OfficeIndividual,
        [IRDescription("Office Media")]
        OfficeMedia,
        [IRDescription("Day/Night")]
        DayNight
    }
}
