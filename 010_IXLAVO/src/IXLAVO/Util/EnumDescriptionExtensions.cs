using System;

namespace IXLAVO.Util
{
    /// <summary>The enum description as extension syntax (the application server's callers use it so).</summary>
    public static class EnumDescriptionExtensions
    {
        public static string GetEnumDescription(this Enum value) => EnumDescriptionTypeConverter.GetEnumDescription(value);
    }
}
