using System;
using System.Globalization;

namespace BrivaRia.GeneralTools
{
    public static class TypeConversions
    {
        /// <summary>
        /// The text as a value of the given type; a format string applies to dates. Empty text is
        /// DBNull for every type but string.
        /// </summary>
        public static object ParseObject(string strValue, Type type, string strFormat)
        {
            if (type == typeof(string))
                return strValue;
            if (string.IsNullOrEmpty(strValue))
                return DBNull.Value;
            if (type == typeof(DateTime) && !string.IsNullOrEmpty(strFormat))
                return DateTime.ParseExact(strValue, strFormat, CultureInfo.InvariantCulture);
            return Convert.ChangeType(strValue, type, CultureInfo.InvariantCulture);
        }
    }
}
