using System;

namespace App.Schematics
{
    /// <summary>How a property shows as a list column in the client.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IntegritiColumnAttribute : Attribute
    {
        public string Name { get; set; }
        public string FriendlyName { get; set; }
        public bool Hidden { get; set; }
        public bool ReadOnlyInClientIfPopulated { get; set; }
    }

    /// <summary>How a property shows as a column of the client's object picker.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class IntegritiObjectPickerAttribute : Attribute
    {
        public string FriendlyName { get; set; }
        public bool Hidden { get; set; }
    }
}
