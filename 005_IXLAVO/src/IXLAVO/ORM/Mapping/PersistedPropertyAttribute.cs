using System;

namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// This Attribute can be used to decorate a property that should not be stored but that should trigger the saving of persisted properties
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PersistedPropertyAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public PersistedPropertyAttribute(string propertyName)
        {
            // Names the property whose change triggers saving the persisted properties; it is not
            // checked here.
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// This property should be defined as the name of the property that should trigger an update of the persistent property
        /// </summary>
        public string PropertyName { get; set; }
    }
}
