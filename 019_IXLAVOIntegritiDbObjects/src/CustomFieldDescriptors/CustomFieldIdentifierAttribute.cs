using System;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a string property that holds the key of a custom field the operator picks (or creates
    /// from the Default* values) on entities of EntityType.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CustomFieldIdentifierAttribute : Attribute
    {
        public CustomFieldIdentifierAttribute(CustomFieldEditorType fieldType)
        {
            FieldType = fieldType;
        }

        /// <summary>
        /// A field of any editor type.
        /// </summary>
        public CustomFieldIdentifierAttribute()
        {
        }

        public CustomFieldEditorType? FieldType { get; }

        public Type EntityType { get; set; }

        public string DefaultName { get; set; }

        public string DefaultCategory { get; set; }

        public string DefaultDescription { get; set; }

        public object DefaultValue { get; set; }

        public bool DefaultClearOnDuplicate { get; set; }
    }

    /// <summary>
    /// Marks a string property linked to the one custom field with key KeyName, created on demand
    /// from this attribute's values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FixedCustomFieldIdentifierAttribute : Attribute
    {
        public FixedCustomFieldIdentifierAttribute(CustomFieldEditorType fieldType)
        {
            FieldType = fieldType;
        }

        public CustomFieldEditorType FieldType { get; }

        public Type EntityType { get; set; }

        public string KeyName { get; set; }

        public string DisplayName { get; set; }

        public string Category { get; set; }

        public string Description { get; set; }
    }
}
