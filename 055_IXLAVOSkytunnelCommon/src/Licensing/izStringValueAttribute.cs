using System;
using System.ComponentModel;

namespace IXLAVO.Skytunnel.Common.Licensing
{
    /// <summary>
    /// The text shown for an enum value; a DescriptionAttribute, so IXLAVO.Util.EnumDescriptionTypeConverter reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class izStringValueAttribute : DescriptionAttribute
    {
        public izStringValueAttribute(string value) : base(value)
        {
        }
    }
}
