/*
 * Reports whether a type is one of eleven built-in integer or floating-point types, or a Nullable
 * of one; null gives false.
 */
namespace IXLAVO.Util
{
    using System;

    public static class Numeric
    {
        public static bool IsNumericType(System.Type type)
        {
            if (type == null)
                return false;

            // Type.GetTypeCode gives an enum its underlying integer code, so enum types pass too;
            // Char and Boolean do not.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;
                case TypeCode.Object:
                    // Nullable<T> reports TypeCode.Object, so T is checked instead, e.g. int? →
                    // Int32 → true.
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                    {
                        return IsNumericType(Nullable.GetUnderlyingType(type));
                    }
                    return false;
            }
            return false;
        }
    }
}
