using System;

namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// This Attribute can be used to decorate a property as a partition column. This property must take a value that is an integer holding the partition number or a boolean.  this is used to partition data in a different table
    /// <seealso cref="TableAttribute"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PartitionColumnAttribute : ORMAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public PartitionColumnAttribute()
        {
            
        }
    }
}
