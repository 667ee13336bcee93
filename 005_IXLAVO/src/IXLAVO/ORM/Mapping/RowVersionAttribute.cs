using System;

namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// This class is used to decorate a property to assist in optimistic concurrency checking
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class RowVersionAttribute : LoadOnlyAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public RowVersionAttribute()
        {
            
        }
    }
}
