using System.Collections.Generic;
using System.Data;

namespace IXLAVO.ORM.DDL
{
    /// <summary>
    /// SQL type names per DbType: one default name, plus names for lengths up to a capacity.
    /// In a name, $l stands for the length, $p for the precision and $s for the scale.
    /// </summary>
    internal class DDLTypeMap
    {
        private readonly Dictionary<DbType, string> _defaults = new Dictionary<DbType, string>();
        private readonly Dictionary<DbType, SortedList<int, string>> _sized = new Dictionary<DbType, SortedList<int, string>>();

        public void Put(DbType dbType, string name)
        {
            _defaults[dbType] = name;
        }

        public void Put(DbType dbType, int capacity, string name)
        {
            if (!_sized.TryGetValue(dbType, out var names))
            {
                _sized[dbType] = names = new SortedList<int, string>();
            }
            names[capacity] = name;
        }

        public string Get(DbType dbType)
        {
            return _defaults[dbType];
        }

        /// <summary>The name of the smallest capacity that holds the length, else the default.</summary>
        public string Get(DbType dbType, int length, int precision, int scale)
        {
            string name = null;
            if (_sized.TryGetValue(dbType, out var names))
            {
                foreach (var entry in names)
                {
                    if (length <= entry.Key)
                    {
                        name = entry.Value;
                        break;
                    }
                }
            }
            return (name ?? Get(dbType)).Replace("$l", length.ToString()).Replace("$p", precision.ToString()).Replace("$s", scale.ToString());
        }
    }
}
