using System.ComponentModel;
using Support;

namespace TorreNo
{
    /// <summary>
    /// Members take implicit values from their position (Standard is 0, DayNight is 4), so
    /// inserting or reordering members changes any stored numeric value.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionConverter))]
    public enum DormakabaTimeProFunction
    {
        [Label("Standard")]
        Standard,
        [Label("Office")]
        Office,
        [Label("Office Individual")]
        OfficeIndividual,
        [Label("Office Media")]
        OfficeMedia,
        [Label("Day/Night")]
        DayNight
    }
}
