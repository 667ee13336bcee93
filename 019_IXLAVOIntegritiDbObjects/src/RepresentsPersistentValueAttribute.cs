using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks an accessor as reading or writing the persisted value of the named property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, Inherited = true)]
    public class RepresentsPersistentValueAttribute : Attribute
    {
        public RepresentsPersistentValueAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
