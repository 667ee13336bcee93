/*
 * Extends a WinForms BindingSource so that every DateTimeOffset or nullable DateTimeOffset
 * property of the bound items is followed by two read-only DateTime columns, one in UTC and one in
 * the machine's local time. GetItemProperties takes the base descriptor list and keeps each
 * original in order. It inserts the two wrappers right after their original. The wrappers read
 * through the original descriptor on every call, so they always show the item's current value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace IXLAVO.Integriti.Reports
{
    public class IRReportsBindingSource : BindingSource, ITypedList
    {
        public IRReportsBindingSource()
        {
        }

        public override PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            var baseColl = base.GetItemProperties(listAccessors);

            var output = new List<PropertyDescriptor>();

            var all = baseColl.Cast<PropertyDescriptor>();

            foreach (var item in all)
            {
                output.Add(item);

                // The nullable type's IsAssignableFrom also accepts plain DateTimeOffset, so both
                // property kinds get the extra columns; every other property passes through
                // unchanged.
                if (typeof(DateTimeOffset?).IsAssignableFrom(item.PropertyType))
                {
                    output.Add(new UtcPropertyDescriptor(item));
                    output.Add(new LocalPropertyDescriptor(item));
                }
            }

            return new PropertyDescriptorCollection(output.ToArray());
        }

        /// <summary>
        /// Shared base for the derived columns: the base constructor copies the wrapped
        /// descriptor's attributes, and component type, reset and serialization queries are
        /// forwarded to it while the column reports itself read-only.
        /// </summary>
        private abstract class PropertyDescriptorWrapper : PropertyDescriptor
        {
            protected PropertyDescriptor InnerDescriptor;
            public PropertyDescriptorWrapper(PropertyDescriptor origProp) : base(origProp)
            {
                InnerDescriptor = origProp;
            }

            public override Type ComponentType => InnerDescriptor.ComponentType;

            public override bool CanResetValue(object component)
            {
                return InnerDescriptor.CanResetValue(component);
            }

            public override bool IsReadOnly => true;

            public override void ResetValue(object component)
            {
            }

            public override void SetValue(object component, object value)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return InnerDescriptor.ShouldSerializeValue(component);
            }
        }

        private class UtcPropertyDescriptor : PropertyDescriptorWrapper
        {
            public UtcPropertyDescriptor(PropertyDescriptor origProp) : base(origProp)
            {
            }

            /// <summary>
            /// For an original named Created this yields CreatedUTC, a suffix that
            /// ReportsTypedList.GetPropertyDescriptor strips to find the original again.
            /// </summary>
            public override string Name => base.Name + "UTC";
            /// <summary>
            /// A blank display name is returned as is rather than becoming just " UTC".
            /// </summary>
            public override string DisplayName => string.IsNullOrWhiteSpace(base.DisplayName) ? base.DisplayName : (base.DisplayName + " UTC");
            public override object GetValue(object component)
            {
                var obj = InnerDescriptor.GetValue(component);
                // Null or any non-DateTimeOffset value yields DateTime.MinValue; otherwise 10:00
                // at offset +02:00 gives 08:00.
                if (obj is DateTimeOffset x)
                    return x.UtcDateTime;
                return DateTime.MinValue;
            }
            public override Type PropertyType => typeof(DateTime);
        }
        private class LocalPropertyDescriptor : PropertyDescriptorWrapper
        {

            public LocalPropertyDescriptor(PropertyDescriptor origProp) : base(origProp)
            {
            }

            public override string Name => base.Name + "Local";
            public override string DisplayName => string.IsNullOrWhiteSpace(base.DisplayName) ? base.DisplayName : (base.DisplayName + " Local");

            public override object GetValue(object component)
            {
                var obj = InnerDescriptor.GetValue(component);
                // LocalDateTime converts to the time zone of the machine running the code, so the
                // same item can show different values on different machines.
                if (obj is DateTimeOffset x)
                    return x.LocalDateTime;
                return DateTime.MinValue;
            }
            public override Type PropertyType => typeof(DateTime);
        }
    }
}
