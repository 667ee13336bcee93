using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.PropertyDescriptors
{
    /// <summary>
    /// A runtime property for one custom field, named by the field's key. The value is read and
    /// written through the entity's custom field accessor, which propertyBag fetches.
    /// </summary>
    public class CustomFieldPropertyDescriptor : DBObjectPropertyDescriptor
    {
        private readonly PropertyDescriptor m_propertyBag;

        public CustomFieldPropertyDescriptor(Type componentType, Type propertyType, PropertyDescriptor propertyBag, string keyIdentifier, params Attribute[] attributes)
            : base(keyIdentifier, attributes, componentType, propertyType)
        {
            m_propertyBag = propertyBag;
        }

        /// <summary>The field's definition from the type-info cache; null once it is gone.</summary>
        public CustomFieldDefinition CachedCustomFieldDefinition => DBObjectTypeInfo.GetCachedCustomFieldDefinition(Name);

        public override object GetValue(object component)
        {
            var accessor = m_propertyBag.GetValue(component) as CustomValueAccessor;
            var definition = CachedCustomFieldDefinition;
            return accessor == null || definition == null ? null : accessor.GetValue(definition.ID);
        }

        public override void SetValue(object component, object value)
        {
            var accessor = m_propertyBag.GetValue(component) as CustomValueAccessor;
            var definition = CachedCustomFieldDefinition;
            if (accessor != null && definition != null)
                accessor.SetValue(definition.ID, value, CustomFieldValue.FieldTypeFromEditorType(definition.FieldType));
        }

        public override void ResetValue(object component)
        {
            var accessor = m_propertyBag.GetValue(component) as CustomValueAccessor;
            var definition = CachedCustomFieldDefinition;
            if (accessor != null && definition != null)
                accessor.ResetValue(definition.ID);
        }
    }

    public class GuidPropertyDescriptor : CustomFieldPropertyDescriptor
    {
        public GuidPropertyDescriptor(Type componentType, Type propertyType, PropertyDescriptor propertyBag, string keyIdentifier, params Attribute[] attributes)
            : base(componentType, propertyType, propertyBag, keyIdentifier, attributes) { }
    }

    public class DateTimePropertyDescriptor : CustomFieldPropertyDescriptor
    {
        public DateTimePropertyDescriptor(Type componentType, Type propertyType, PropertyDescriptor propertyBag, string keyIdentifier, params Attribute[] attributes)
            : base(componentType, propertyType, propertyBag, keyIdentifier, attributes) { }

        /// <summary>True when the editor shows the time as well as the date.</summary>
        public bool EditTime { get; set; }
    }

    public class TimePropertyDescriptor : CustomFieldPropertyDescriptor
    {
        public TimePropertyDescriptor(Type componentType, Type propertyType, PropertyDescriptor propertyBag, string keyIdentifier, params Attribute[] attributes)
            : base(componentType, propertyType, propertyBag, keyIdentifier, attributes) { }
    }

    public class ListPropertyDescriptor : CustomFieldPropertyDescriptor
    {
        public ListPropertyDescriptor(Type componentType, Type propertyType, PropertyDescriptor propertyBag, string keyIdentifier, params Attribute[] attributes)
            : base(componentType, propertyType, propertyBag, keyIdentifier, attributes) { }

        /// <summary>(stored value, display text) pairs offered by the editor.</summary>
        public List<(string, string)> PresetValues { get; set; }

        /// <summary>True when free text may be typed besides the presets.</summary>
        public bool Editable { get; set; }
    }

    public class MemoPropertyDescriptor : CustomFieldPropertyDescriptor
    {
        public MemoPropertyDescriptor(Type componentType, Type propertyType, PropertyDescriptor propertyBag, string keyIdentifier, params Attribute[] attributes)
            : base(componentType, propertyType, propertyBag, keyIdentifier, attributes) { }
    }

    public class CurrencyPropertyDescriptor : CustomFieldPropertyDescriptor
    {
        public CurrencyPropertyDescriptor(Type componentType, Type propertyType, PropertyDescriptor propertyBag, string keyIdentifier, params Attribute[] attributes)
            : base(componentType, propertyType, propertyBag, keyIdentifier, attributes) { }
    }

    public class ImagePropertyDescriptor : CustomFieldPropertyDescriptor
    {
        public ImagePropertyDescriptor(Type componentType, Type propertyType, PropertyDescriptor propertyBag, string keyIdentifier, params Attribute[] attributes)
            : base(componentType, propertyType, propertyBag, keyIdentifier, attributes) { }
    }
}
