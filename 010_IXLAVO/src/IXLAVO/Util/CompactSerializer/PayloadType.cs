/*
 * Translates between CLR types and PayloadType tokens in both directions. GetPayloadToken sends
 * array types to the array lookup and all other types to the scalar lookup, and both lookups match
 * on the string from Type.ToString. The primitive numeric types, bool, char, decimal, string,
 * DateTime and Guid each have a scalar token and an array token, and any unmatched name falls into
 * a catch-all token. GetPayloadType reverses the mapping, returning null for tokens it does not
 * list.
 */
using System;
namespace IXLAVO.Util.CompactSerializer
{
    public static class PayloadTypeConverter
    {
        /// <summary>
        /// The discard arm covers IsArray being true, so every Type reaches exactly one of the two
        /// lookups.
        /// </summary>
        public static PayloadType GetPayloadToken(Type type)
        {
            return type.IsArray switch
            {
                false => GetValuePayloadToken(type),
                _ => GetArrayPayloadToken(type),
            };
        }

        /// <summary>
        /// Nullable types, enums, user classes and every other type whose name is not listed return
        /// OBJECT_SUBCLASS.
        /// </summary>
        private static PayloadType GetValuePayloadToken(Type type)
        {
            // Type.ToString gives the namespace-qualified name for these framework types, so
            // typeof(int) yields "System.Int32" and the lookup returns INT32.
            string typeName = type.ToString();
            switch (typeName)
            {
                case "System.Boolean":
                    return PayloadType.BOOLEAN;
                case "System.SByte":
                    return PayloadType.SBYTE;
                case "System.Int16":
                    return PayloadType.INT16;
                case "System.Int32":
                    return PayloadType.INT32;
                case "System.Int64":
                    return PayloadType.INT64;
                case "System.Byte":
                    return PayloadType.BYTE;
                case "System.UInt16":
                    return PayloadType.UINT16;
                case "System.UInt32":
                    return PayloadType.UINT32;
                case "System.UInt64":
                    return PayloadType.UINT64;
                case "System.Single":
                    return PayloadType.SINGLE;
                case "System.Double":
                    return PayloadType.DOUBLE;
                case "System.Decimal":
                    return PayloadType.DECIMAL;
                case "System.Char":
                    return PayloadType.CHAR;
                case "System.String":
                    return PayloadType.STRING;
                case "System.DateTime":
                    return PayloadType.DATETIME;
                case "System.Guid":
                    return PayloadType.GUID;
                // For example, typeof(int?) gives "System.Nullable`1[System.Int32]", which matches
                // no case and lands here.
                default:
                    return PayloadType.OBJECT_SUBCLASS;
            }
        }

        /// <summary>
        /// Uses the same case list and order as the scalar lookup, but returns the ARRAY_ token for
        /// each name.
        /// </summary>
        private static PayloadType GetArrayPayloadToken(Type type)
        {
            string typeName = type.ToString();
            switch (typeName)
            {
                case "System.Boolean":
                    return PayloadType.ARRAY_BOOLEAN;
                case "System.SByte":
                    return PayloadType.ARRAY_SBYTE;
                case "System.Int16":
                    return PayloadType.ARRAY_INT16;
                case "System.Int32":
                    return PayloadType.ARRAY_INT32;
                case "System.Int64":
                    return PayloadType.ARRAY_INT64;
                case "System.Byte":
                    return PayloadType.ARRAY_BYTE;
                case "System.UInt16":
                    return PayloadType.ARRAY_UINT16;
                case "System.UInt32":
                    return PayloadType.ARRAY_UINT32;
                case "System.UInt64":
                    return PayloadType.ARRAY_UINT64;
                case "System.Single":
                    return PayloadType.ARRAY_SINGLE;
                case "System.Double":
                    return PayloadType.ARRAY_DOUBLE;
                case "System.Decimal":
                    return PayloadType.ARRAY_DECIMAL;
                case "System.Char":
                    return PayloadType.ARRAY_CHAR;
                case "System.String":
                    return PayloadType.ARRAY_STRING;
                case "System.DateTime":
                    return PayloadType.ARRAY_DATETIME;
                case "System.Guid":
                    return PayloadType.ARRAY_GUID;
                // Any name that matches none of the cases gets ARRAY_OBJECTS.
                default:
                    return PayloadType.ARRAY_OBJECTS;
            }
        }

        /// <summary>
        /// Each ARRAY_ token maps to its element type, not to an array type, so ARRAY_INT32 and
        /// INT32 both return typeof(int). ARRAY_OBJECTS, OBJECT_SUBCLASS and any other unlisted
        /// token return null.
        /// </summary>
        public static Type GetPayloadType(PayloadType payloadType)
        {
            return payloadType switch
            {
                PayloadType.BOOLEAN => typeof(bool),
                PayloadType.SBYTE => typeof(sbyte),
                PayloadType.INT16 => typeof(short),
                PayloadType.INT32 => typeof(int),
                PayloadType.INT64 => typeof(long),
                PayloadType.BYTE => typeof(byte),
                PayloadType.UINT16 => typeof(ushort),
                PayloadType.UINT32 => typeof(uint),
                PayloadType.UINT64 => typeof(ulong),
                PayloadType.SINGLE => typeof(float),
                PayloadType.DOUBLE => typeof(double),
                PayloadType.DECIMAL => typeof(decimal),
                PayloadType.CHAR => typeof(char),
                PayloadType.STRING => typeof(string),
                PayloadType.DATETIME => typeof(DateTime),
                PayloadType.GUID => typeof(Guid),
                PayloadType.ARRAY_BOOLEAN => typeof(bool),
                PayloadType.ARRAY_SBYTE => typeof(sbyte),
                PayloadType.ARRAY_INT16 => typeof(short),
                PayloadType.ARRAY_INT32 => typeof(int),
                PayloadType.ARRAY_INT64 => typeof(long),
                PayloadType.ARRAY_BYTE => typeof(byte),
                PayloadType.ARRAY_UINT16 => typeof(ushort),
                PayloadType.ARRAY_UINT32 => typeof(uint),
                PayloadType.ARRAY_UINT64 => typeof(ulong),
                PayloadType.ARRAY_SINGLE => typeof(float),
                PayloadType.ARRAY_DOUBLE => typeof(double),
                PayloadType.ARRAY_DECIMAL => typeof(decimal),
                PayloadType.ARRAY_CHAR => typeof(char),
                PayloadType.ARRAY_STRING => typeof(string),
                PayloadType.ARRAY_DATETIME => typeof(DateTime),
                PayloadType.ARRAY_GUID => typeof(Guid),
                _ => null,
            };
        }
    }


}
