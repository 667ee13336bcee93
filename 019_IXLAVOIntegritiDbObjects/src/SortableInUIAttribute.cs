/*
 * Two single-use property attributes carry a UI sorting flag and a UI filtering flag, and each
 * flag is set by its constructor.
 */
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SortableInUIAttribute : Attribute
    {
        /// <summary>
        /// The true initializer runs before the constructor body, so the constructor argument
        /// replaces it.
        /// </summary>
        public bool Sortable { get; set; } = true;
        public SortableInUIAttribute(bool sortable)
        {
            Sortable = sortable;
        }
    }

    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class FilterableInUIAttribute : Attribute
    {
        public bool Filterable { get; set; } = true;
        public FilterableInUIAttribute(bool filterable)
        {
            Filterable = filterable;
        }
    }
}
