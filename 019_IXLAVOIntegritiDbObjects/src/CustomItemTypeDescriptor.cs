using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Descriptor of a CustomItemInstance: the wrapped descriptor's properties, with the custom item
    /// fields replaced by the given ones (DBObjectPropertyDescriptorProvider).
    /// </summary>
    public class CustomItemTypeDescriptor : CustomTypeDescriptor
    {
        private readonly IEnumerable<CustomItemField> _fields;

        public CustomItemTypeDescriptor(IEnumerable<CustomItemField> fields, ICustomTypeDescriptor parent) : base(parent)
        {
            _fields = fields;
        }

        public override PropertyDescriptorCollection GetProperties() => GetProperties(null);

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            var props = base.GetProperties(attributes).Cast<PropertyDescriptor>().Where(p => !(p is CustomItemFieldDescriptor)).ToList();
            props.AddRange(_fields.Select(CustomItemFieldDescriptor.Create));
            return new PropertyDescriptorCollection(props.ToArray());
        }
    }
}
