using System;
using System.Linq;

namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// This class should be used when the table property is a primary key and should be inherited since all Columns use the underlying
    /// properties from the ColumnAttribute while line objects use underlying values from the attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PrimaryKeyAttribute : ColumnAttribute
    {
        /// <summary>
        /// ctor
        /// </summary>
        public PrimaryKeyAttribute()
        {
            // A primary key is always unique and never null. These flags can still be changed
            // through the settings on the attribute.
            base.Unique = true;
            base.NotNull = true;
        }

        /// <summary>
        /// Gets and sets the Generator Type to use for this Identity Column
        /// </summary>
        public IdentityGeneratorType GeneratorType { get; set; }
    }
}
