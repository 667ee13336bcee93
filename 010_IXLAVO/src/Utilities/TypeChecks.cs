/*
 * Decides whether a type is a built-in numeric type, or a Nullable of one, using its TypeCode.
 */
using System;

namespace Utilities;

public static class TypeChecks
    {
        public static bool IsNumericOrNullable(Type type)
        {
            // A null type returns false instead of throwing.
            if (type == null)
                return false;
            // Type.GetTypeCode gives an enum the code of its underlying integer type, so enums
            // count as numeric. Char and Boolean fall to the default branch and return false.
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                case TypeCode.Object:
                    // Nullable<T> reports TypeCode.Object, so it is unwrapped and checked again.
                    // For example, int? unwraps to Int32 and returns true.
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                        return TypeChecks.IsNumericOrNullable(Nullable.GetUnderlyingType(type));
                    return false;
                default:
                    return false;
            }
        }
    }
