namespace Axis2NPlugin.Util
{
    /// <summary>Shows and parses enum values by their IRDescription texts.</summary>
    public sealed class DescriptionEnumConverter : IXLAVO.Util.EnumDescriptionTypeConverter
    {
        public DescriptionEnumConverter(System.Type enumType) : base(enumType)
        {
        }
    }
}
