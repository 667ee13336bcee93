using System;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Where a property is shown (grids, property grid, web interface, import/export, filters).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class VisibilityAttribute : Attribute
    {
        public VisibilityAttribute()
        {
        }

        public VisibilityAttribute(VisLevel level)
        {
            Level = level;
        }

        /// <summary>Comma-separated VisLevel names, as Enum.Parse reads them.</summary>
        public VisibilityAttribute(string levels)
        {
            Level = (VisLevel)Enum.Parse(typeof(VisLevel), levels);
        }

        public VisLevel Level { get; set; }
    }

    /// <summary>
    /// The controller firmware version a property needs.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class RequiredFirmwareVersionAttribute : Attribute
    {
        public RequiredFirmwareVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; private set; }
    }

    /// <summary>
    /// A time span property edited in milliseconds between the bounds, shown with EditMask.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class TimeEditorAttribute : Attribute
    {
        public long MinimumValueMS { get; set; }
        public long MaximumValueMS { get; set; }
        public string EditMask { get; set; }
    }

    /// <summary>
    /// A date property edited with a date editor; EditTime adds the time of day.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class DateEditorAttribute : Attribute
    {
        public bool EditTime { get; set; }
    }

    /// <summary>
    /// A filter expression property edited with the filter editor over entities of FilterType.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class FilterExpressionEditAttribute : Attribute
    {
        public FilterExpressionEditAttribute(Type filterType)
        {
            FilterType = filterType;
        }

        public Type FilterType { get; private set; }
    }

    /// <summary>
    /// A property edited with the editor type named by EditorTypeName; AllowSettingNull adds a clear button.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class CustomEditorTypeAttribute : Attribute
    {
        public string EditorTypeName { get; set; }
        public bool AllowSettingNull { get; set; }
    }

    /// <summary>
    /// How an entity type is offered in the user interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class IREntityUIOptionAttribute : Attribute
    {
        public bool MustBeInConfig { get; set; }
        public bool IsSchedulable { get; set; }
        public bool IsRealData { get; set; }
        public bool IsReadOnly { get; set; }
        public bool IsNamed { get; set; } = true;
    }

    /// <summary>
    /// A flags property edited with a checked combo box of EnumType's values (or Items).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class CheckedComboBoxEditorAttribute : ComboBoxEditorBaseAttribute
    {
        public bool AllowSelectAll { get; set; }
    }

    /// <summary>
    /// The choices of a combo box editor: EnumType's values, or Items (value to display text).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public abstract class ComboBoxEditorBaseAttribute : Attribute
    {
        public Type EnumType { get; set; }
        public Dictionary<object, string> Items { get; set; }

        /// <summary>
        /// Sets the Items of the combo box attribute on the named property of the object.
        /// </summary>
        public static void SetComboBoxAttributeItems(object obj, string propertyName, Dictionary<object, string> items)
        {
            var attribute = System.ComponentModel.TypeDescriptor.GetProperties(obj)[propertyName]?.Attributes
                .OfType<ComboBoxEditorBaseAttribute>().FirstOrDefault();
            if (attribute != null)
                attribute.Items = items;
        }
    }

    /// <summary>
    /// A property edited with a combo box of EnumType's values; AllowCustomValue lets other text be typed.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class ComboBoxEditorAttribute : ComboBoxEditorBaseAttribute
    {
        public bool AllowCustomValue { get; set; }
    }

    /// <summary>
    /// A string property shown as a clickable link (with an optional Caption in place of the address).
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class HyperLinkAttribute : Attribute
    {
        public string Caption { get; set; }
    }

    /// <summary>
    /// The input and display formats of a text-edited property.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class DisplayFormatInOutAttribute : Attribute
    {
        public string EditInputFormat { get; set; }
        public string DataFormatString { get; set; }
        public bool ApplyFormatInEditMode { get; set; }
    }

    /// <summary>
    /// Marks a property that holds an IP address.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class IpAddressAttribute : Attribute
    {
    }

    /// <summary>
    /// Hides an enum value or member from the user interface.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class IRHideAttribute : Attribute
    {
    }

    /// <summary>
    /// The order in which an enum's values are listed; without values, the declared order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum, Inherited = true)]
    public class CustomEnumSortAttribute : Attribute
    {
        public CustomEnumSortAttribute(params object[] valuesInOrder)
        {
            ValuesInOrder = valuesInOrder ?? new object[0];
        }

        public object[] ValuesInOrder { get; private set; }

        /// <summary>
        /// The values of enumType in this order (given as values or their numbers), then any not named here.
        /// </summary>
        public IEnumerable<object> GetValues(Type enumType)
        {
            var ordered = ValuesInOrder.Select(v => Enum.ToObject(enumType, v)).ToList();
            return ordered.Concat(Enum.GetValues(enumType).Cast<object>().Where(v => !ordered.Contains(v)));
        }
    }

    /// <summary>
    /// Marks a property whose text is translated; optionally with its group and order.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class TranslatableAttribute : Attribute
    {
        public TranslatableAttribute()
        {
        }

        public TranslatableAttribute(string group)
        {
            Group = group;
        }

        public TranslatableAttribute(string group, string name)
        {
            Group = group;
            Name = name;
        }

        public string Group { get; private set; }
        public string Name { get; private set; }
        public int GroupOrder { get; set; }
    }

    /// <summary>
    /// Marks a property whose changes are saved.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class SaveChangedAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property whose changes are written to the audit monitor.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = true)]
    public class PersistAuditMonitorAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property of an entity's own settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class PropertyAttribute : Attribute
    {
    }
}
