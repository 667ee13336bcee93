/*
 * Lets a property grid show any IList as an expandable entry. The collapsed text is one fixed
 * label. Each element becomes its own child property, named by its 1-based position, that reads
 * and writes the list in place through its index.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    public class ListConverter : CollectionConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            object value, Type destinationType)
        {
            if (destinationType == null)
                throw new ArgumentNullException("destinationType");

            // Only string conversion of a list is replaced. Other target types and non-list values
            // go to CollectionConverter.
            if (destinationType == typeof(string) && value is IList)
            {
                return TS.Translate("<expand to edit>");
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptor[] props = null;
            if (value is IList)
            {
                int count = ((IList)value).Count;
                props = new PropertyDescriptor[count];
                Type lt = value.GetType();
                // The element type is the list type's first generic argument, so the list must be
                // a constructed generic type. For example, List<Vec2D> gives Vec2D.
                Type et = lt.GetGenericArguments()[0];
                for (int i = 0; i < count; i++)
                {
                    props[i] = new ListItemPropertyDescriptor(lt, et, i);
                }
            }
            return new PropertyDescriptorCollection(props);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        private class ListItemPropertyDescriptor : SimplePropertyDescriptor
        {
            private int _index;
        
            /// <summary>
            /// The property name is the index plus one, so index 0 is shown as "1" and index 2 as
            /// "3". The element type becomes the property type.
            /// </summary>
            public ListItemPropertyDescriptor(Type listType, Type elementType, int index) :
                base(listType, (index + 1).ToString(), elementType, null)
            {
                _index = index;
            }
        
            public override object GetValue(object instance)
            {
                if (instance is IList)
                {
                    IList list = (IList)instance;
                    // An index past the end yields null instead of throwing, as when the list is
                    // shorter than it was when the descriptors were made.
                    if (list.Count > _index)
                        return list[_index];
                }
                return null;
            }
        
            public override void SetValue(object instance, object value)
            {
                if (instance is IList)
                {
                    IList list = (IList)instance;
                    if (list.Count > _index)
                        list[_index] = value;
                    // The change notice is raised for any list instance, even when the index was
                    // out of range and nothing was written.
                    OnValueChanged(instance, EventArgs.Empty);
                }
            }
        }
    }
}
