namespace Sentinels
{
    /// <summary>The display text of an enum value (read by DescriptionEnumConverter).</summary>
    [System.AttributeUsage(System.AttributeTargets.All)]
    internal sealed class DescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        public DescriptionAttribute(string description) : base(description)
        {
        }
    }

    /// <summary>Shows and parses enum values by their Description texts.</summary>
    internal sealed class DescriptionEnumConverter : IXLAVO.Util.EnumDescriptionTypeConverter
    {
        public DescriptionEnumConverter(System.Type enumType) : base(enumType)
        {
        }
    }
}

namespace SaltoPlugin
{
    internal static class EnumDescriptions
    {
        /// <summary>An enum value's Description text (its name where it has none).</summary>
        internal static string ToDescriptionString(this System.Enum value) => IXLAVO.Util.EnumDescriptionTypeConverter.GetEnumDescription(value);
    }
}
