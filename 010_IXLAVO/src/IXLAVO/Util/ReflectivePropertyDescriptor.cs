/*
 * Implements PropertyDescriptor over a PropertyInfo with plain reflection.
 * PropertyDescriptorFactory derives generated types from it that replace GetValue and SetValue.
 * Reset is not supported, and values are never reported as needing serialization.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace IXLAVO.Util
{
    public class ReflectivePropertyDescriptor : PropertyDescriptor
    {
        // Member data
        private PropertyInfo m_propertyInfo;

        // Constructor
        public ReflectivePropertyDescriptor(PropertyInfo propertyInfo, Attribute[] attributes)
            : base(propertyInfo.Name, attributes)
        {
            m_propertyInfo = propertyInfo;
        }

        // PropertyDescriptor abstract methods
        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return m_propertyInfo.DeclaringType; }
        }

        public override object GetValue(object component)
        {
            // A null component reads as null instead of reaching reflection; SetValue likewise
            // ignores a null component.
            if (component == null)
                return null;

            // return property value
            return m_propertyInfo.GetValue(component, null);
        }

        public override bool IsReadOnly
        {
            // Read-only exactly when the property has no usable setter.
            get { return !m_propertyInfo.CanWrite; }
        }

        public override Type PropertyType
        {
            get { return m_propertyInfo.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            // Throws because CanResetValue always returns false, so callers that check it first
            // never get here.
            throw new Exception("CanResetValue returns False; calling ResetValue is not expected.");
        }

        public override void SetValue(object component, object value)
        {
            if (component != null)
                m_propertyInfo.SetValue(component, value, null);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
