using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Names the property of a type that holds the name of the entity type each instance belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class AssociatedEntityTypePropertyAttribute : Attribute
    {
        public AssociatedEntityTypePropertyAttribute(string associatedEntityTypePropertyName)
        {
            AssociatedEntityTypePropertyName = associatedEntityTypePropertyName;
        }

        public string AssociatedEntityTypePropertyName { get; private set; }
    }
}
