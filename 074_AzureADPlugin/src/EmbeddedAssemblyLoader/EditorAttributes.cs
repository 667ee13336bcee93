// The editor attributes and enum converter the plug-in's settings and enums name under the namespace
// EmbeddedAssemblyLoader: the framework's own, and the enum converter that shows Description texts.
using System;
using System.ComponentModel;

namespace EmbeddedAssemblyLoader
{
    /// <summary>The display text of an enum value (read by ChoiceConverter).</summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class DisplayLabelAttribute : System.ComponentModel.DescriptionAttribute
    {
        public DisplayLabelAttribute(string label) : base(label)
        {
        }
    }

    /// <summary>Shows and parses enum values by their display texts.</summary>
    internal sealed class ChoiceConverter : IXLAVO.Util.EnumDescriptionTypeConverter
    {
        public ChoiceConverter(Type enumType) : base(enumType)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class CategoryAttribute : System.ComponentModel.CategoryAttribute
    {
        public CategoryAttribute(string category) : base(category)
        {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    internal sealed class DisplayNameAttribute : System.ComponentModel.DisplayNameAttribute
    {
        public DisplayNameAttribute(string displayName) : base(displayName)
        {
        }
    }
}
