/*
 * Extension method that returns the first attribute of type T declared on the enum member an enum
 * value names, or default(T), which is null for an attribute class, when that member has none.
 */
using System;

namespace IXLAVO.Util
{
    public static class EnumAttributeHelper
    {
        /// <summary>
        /// Gets the specified attribute on an enumeration that has been typed to the type of the attribute.
        /// </summary>
        /// <typeparam name="T">The type of attribute to return - must derive from System.Attribute</typeparam>
        /// <returns>Instantied attribute with values as specified</returns>
        public static T GetEnumAttribute<T>(this Enum enumVal) where T : System.Attribute
        {
            // The value must match one named member. A combined flags value or an undefined number
            // gives a ToString result that GetMember cannot find, and indexing [0] then throws.
            object[] attributes = enumVal.GetType().GetMember(enumVal.ToString())[0].GetCustomAttributes(typeof(T), false);
            if (attributes.Length == 0)
            {
                return default(T);
            }

            return (T)attributes[0];
        }
    }
}
