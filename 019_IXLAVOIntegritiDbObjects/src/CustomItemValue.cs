using System;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// One stored field value of a custom item instance; TypeName names the value's type so GetRealType can restore it.
    /// </summary>
    public class CustomItemValue
    {
        public string KeyName { get; set; }

        public object Value { get; set; }

        public string TypeName => Value?.GetType().FullName;

        /// <summary>
        /// The type a stored TypeName names, or null when it names none.
        /// </summary>
        public static Type GetRealType(string typeName)
        {
            return Type.GetType(typeName, false);
        }
    }
}
