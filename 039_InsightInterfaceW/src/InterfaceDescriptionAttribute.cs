using System;

namespace InsightInterfaceW
{
    /// <summary>
    /// Describes a COM-visible member for the type library's help text.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class InterfaceDescriptionAttribute : Attribute
    {
        public InterfaceDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
