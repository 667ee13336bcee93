/*
 * Type converters that make objects and lists expandable in a property browser. Both non-null
 * object paths end in GetOrderedProperties, which keeps only properties with a
 * DisplayNameAttribute and not hidden by a DisplayAttribute whose AutoGenerateField is false.
 * Their order comes from ReflectionHelper.GetPropertiesInOrder with a reverse flag.
 * ListExpandableObjectConverter turns each IList element into a ListItemPropertyDescriptor. That
 * descriptor attaches DisplayNameExpandableObjectConverter, so each element expands through the
 * same filtered, ordered path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public class ExpandableReferenceConverter : ReferenceConverter
    {
        public ExpandableReferenceConverter(Type type)
            : base(type) { }
        /// <summary>
        /// A null value has no runtime type to reflect on, so it goes to the base
        /// ReferenceConverter behaviour.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            if (value == null)
                return base.GetProperties(context, value, attributes);
            return DisplayNameExpandableObjectConverter.GetOrderedProperties(context, value, attributes);
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// Put on the property that holds the expandable object. GetOrderedProperties reads it from
    /// context.PropertyDescriptor to pick the reverse flag for that property's children.
    /// </summary>
    public class DisplayNameExpandableObjectConverterCustomOrder : Attribute
    {
        public DisplayNameExpandableObjectConverterCustomOrder(bool reverseTypeHierarchy)
        {
            ReverseTypeHierarchy = reverseTypeHierarchy;
        }
        public bool ReverseTypeHierarchy { get; set; }
    }

    public class DisplayNameExpandableObjectConverter : ExpandableObjectConverter
    {
        public DisplayNameExpandableObjectConverter() : base() {}
        static PropertyDescriptorFactory PropertyDescriptorFactory = new PropertyDescriptorFactory();
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            if (value == null)
                return base.GetProperties(context, value, attributes);
            return GetOrderedProperties(context, value, attributes);
        }

        internal static PropertyDescriptorCollection GetOrderedProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            bool reverse = true;
            // The "is var" pattern always matches, so the null test is the real guard. Reverse
            // stays true when there is no context, no descriptor or no attribute. It also stays
            // true when the attribute is present but the lookup yields null.
            if (context?.PropertyDescriptor?.Attributes is var descriptorAttributes && descriptorAttributes != null)
                reverse = descriptorAttributes.OfType<DisplayNameExpandableObjectConverterCustomOrder>().FirstOrDefault()?.ReverseTypeHierarchy ?? true;
            // A property with DisplayName("Id") and Display(AutoGenerateField = false) is dropped.
            // A property with no DisplayNameAttribute is dropped whatever its DisplayAttribute
            // says.
            return new PropertyDescriptorCollection(
                ReflectionHelper.GetPropertiesInOrder(value.GetType(), z => z.Attributes.OfType<DisplayNameAttribute>().Any()
                    && !z.Attributes.OfType<DisplayAttribute>().Any(d => d.GetAutoGenerateField() == false), reverse, true).ToArray());
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    public class ListExpandableObjectConverter : ExpandableObjectConverter
    {
        public ListExpandableObjectConverter() { }
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // The pattern assigns ilist in the same test. A non-null value that is not an IList
            // falls back to the base expandable-object properties.
            if (value == null ||
                (value as IList) is var ilist && ilist == null)
                return base.GetProperties(context, value, attributes);

            var pdc = new PropertyDescriptorCollection(null);
            // Descriptors are built from the count at this moment, one per index.
            for (int i = 0; i < ilist.Count; i++)
                pdc.Add(new ListItemPropertyDescriptor(ilist, i));
            return pdc;
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
    public class ListItemPropertyDescriptor : PropertyDescriptor
    {
        private IList m_list;
        private int m_index;
        /// <summary>
        /// Index 2 gives the name "#2" and the display name "[2]".
        /// </summary>
        public ListItemPropertyDescriptor(IList list, int index) : base($"#{index}", null)
        {
            List = list; Index = index;
        }
        public IList List { get { return m_list; } set { m_list = value; } }
        public int Index { get { return m_index; } set { m_index = value; } }
        public override bool CanResetValue(object component) { return true; }
        /// <summary>
        /// Reads the captured list by index and ignores the component argument.
        /// </summary>
        public override object GetValue(object component) { return List[Index]; }
        public override void ResetValue(object component) { }
        public override void SetValue(object component, object value) { }
        public override bool ShouldSerializeValue(object component) { return true; }
        public override Type ComponentType { get { return List.GetType(); } }
        public override bool IsReadOnly { get { return true; } }
        /// <summary>
        /// A new collection is built on each read. It routes every element through
        /// DisplayNameExpandableObjectConverter.
        /// </summary>
        public override AttributeCollection Attributes { get { return new AttributeCollection(new Attribute[] { new TypeConverterAttribute(typeof(DisplayNameExpandableObjectConverter)) }); } }
        public override string Description { get { return ""; } }
        public override string DisplayName { get { return $"[{Index}]"; } }
        public override string Name { get { return "#" + Index; } }
        /// <summary>
        /// Yields null when the list has fewer than Index + 1 items or the element is null.
        /// Otherwise it yields the element's runtime type rather than a declared one.
        /// </summary>
        public override Type PropertyType { get { return List.Count > Index ? List[Index]?.GetType() : null; } }
    }
}
