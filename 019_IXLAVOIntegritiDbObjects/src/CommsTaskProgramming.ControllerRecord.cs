// Members the model translator (031) reads and writes when it copies this entity to and from its controller record.
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class CommsTaskProgramming
    {
        /// <summary>Sets the property that a field key (the property's name) stands for; a number of another width is converted to the property's type.</summary>
        public void SetFieldValue(string field, object value)
        {
            var property = GetType().GetProperty(field);
            if (value is IConvertible && !property.PropertyType.IsEnum && !property.PropertyType.IsInstanceOfType(value))
                value = Convert.ChangeType(value, property.PropertyType);
            property.SetValue(this, value);
        }
        
        /// <summary>Reads the property that a field key stands for.</summary>
        public T GetFieldValue<T>(string field)
        {
            return (T)GetType().GetProperty(field).GetValue(this);
        }
    }
}
