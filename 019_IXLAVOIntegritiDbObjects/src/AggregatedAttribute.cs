using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Marks a list property whose items of the given type belong to the record (GsmCTProgramming).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AggregatedAttribute : Attribute
    {
        public AggregatedAttribute(Type itemType) { ItemType = itemType; }

        public Type ItemType { get; }
    }
}
