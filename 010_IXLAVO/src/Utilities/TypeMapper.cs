/*
 * Maps CLR types to ProtocolCode values and back. FromType is the entry point: it sends array
 * types to FromTypeArray, which works from the element type, and all other types to FromTypeBase.
 * Both compare the type's name text against the same sixteen types and return a catch-all code
 * when nothing matches. ToType reverses the mapping, but for array codes it returns the element
 * type rather than the array type, so callers must track separately whether a value is an array.
 * The methods share no state and are all static.
 */
using System;

namespace Utilities {
    public static class TypeMapper {

        /// <summary>
        /// Convert Type to ProtocolCode
        /// </summary>
        /// <param name="clrType">Type to convert</param>
        /// <returns>ProtocolCode</returns>
        public static ProtocolCode FromType(Type clrType) {

            // A null clrType throws here on the IsArray access. Multidimensional arrays such as
            // int[,] also report IsArray, so they take the array path and map the same way as
            // int[].
            if (clrType.IsArray) {
                return FromTypeArray(clrType);
            } else {
                return FromTypeBase(clrType);
            }
        }

        // Convert Type to ProtocolCode
        private static ProtocolCode FromTypeBase(Type clrType) {
            // Type.ToString gives the namespace-qualified name for these non-generic types, so
            // typeof(int) becomes "System.Int32". Generic types print differently, for example
            // Nullable<int> prints as "System.Nullable`1[System.Int32]", so they miss every case.
            string clrTypeTxt = clrType.ToString();

            switch (clrTypeTxt) {
                case ("System.Boolean"): return ProtocolCode.Code3;
                case ("System.SByte"): return ProtocolCode.Code4;
                case ("System.Int16"): return ProtocolCode.Code5;
                case ("System.Int32"): return ProtocolCode.Code6;
                case ("System.Int64"): return ProtocolCode.Code7;
                case ("System.Byte"): return ProtocolCode.Code8;
                case ("System.UInt16"): return ProtocolCode.Code9;
                case ("System.UInt32"): return ProtocolCode.Code10;
                case ("System.UInt64"): return ProtocolCode.Code11;
                case ("System.Single"): return ProtocolCode.Code13;
                case ("System.Double"): return ProtocolCode.Code14;
                case ("System.Decimal"): return ProtocolCode.Code12;
                case ("System.Char"): return ProtocolCode.Code15;
                case ("System.String"): return ProtocolCode.Code17;
                case ("System.DateTime"): return ProtocolCode.Code16;
                case ("System.Guid"): return ProtocolCode.Code18;
            }

            // Any type not listed above lands here, including enums, nullable values and
            // user-defined classes.
            return ProtocolCode.Code1;
        }

        // Convert array Type to array ProtocolCode
        private static ProtocolCode FromTypeArray(Type clrType) {
            // For a jagged array such as int[][], the element type is int[]. Its text
            // "System.Int32[]" matches no case, so jagged arrays fall through to Code19.
            string clrTypeTxt = clrType.GetElementType().ToString();

            switch (clrTypeTxt) {
                case ("System.Boolean"): return ProtocolCode.Code20;
                case ("System.SByte"): return ProtocolCode.Code21;
                case ("System.Int16"): return ProtocolCode.Code22;
                case ("System.Int32"): return ProtocolCode.Code23;
                case ("System.Int64"): return ProtocolCode.Code24;
                case ("System.Byte"): return ProtocolCode.Code25;
                case ("System.UInt16"): return ProtocolCode.Code26;
                case ("System.UInt32"): return ProtocolCode.Code27;
                case ("System.UInt64"): return ProtocolCode.Code28;
                case ("System.Single"): return ProtocolCode.Code30;
                case ("System.Double"): return ProtocolCode.Code31;
                case ("System.Decimal"): return ProtocolCode.Code29;
                case ("System.Char"): return ProtocolCode.Code32;
                case ("System.String"): return ProtocolCode.Code34;
                case ("System.DateTime"): return ProtocolCode.Code33;
                case ("System.Guid"): return ProtocolCode.Code35;
            }

            // Arrays whose element type is not listed above land here.
            return ProtocolCode.Code19;
        }

        /// <summary>
        /// Convert ProtocolCode to Type
        /// </summary>
        /// <param name="code">Code to convert</param>
        /// <returns>Type</returns>        
        public static Type ToType(ProtocolCode code) {

            // A scalar code and its array code map back to the same element type. Code6 and Code23
            // both give typeof(int), so ToType(FromType(typeof(int[]))) yields int, not int[].
            switch (code) {
                case ProtocolCode.Code3: return typeof(bool);
                case ProtocolCode.Code4: return typeof(sbyte);
                case ProtocolCode.Code5: return typeof(short);
                case ProtocolCode.Code6: return typeof(int);
                case ProtocolCode.Code7: return typeof(long);
                case ProtocolCode.Code8: return typeof(byte);
                case ProtocolCode.Code9: return typeof(ushort);
                case ProtocolCode.Code10: return typeof(uint);
                case ProtocolCode.Code11: return typeof(ulong);
                case ProtocolCode.Code13: return typeof(float);
                case ProtocolCode.Code14: return typeof(double);
                case ProtocolCode.Code12: return typeof(decimal);
                case ProtocolCode.Code15: return typeof(char);
                case ProtocolCode.Code17: return typeof(string);
                case ProtocolCode.Code16: return typeof(DateTime);
                case ProtocolCode.Code18: return typeof(Guid);

                case ProtocolCode.Code20: return typeof(bool);
                case ProtocolCode.Code21: return typeof(sbyte);
                case ProtocolCode.Code22: return typeof(short);
                case ProtocolCode.Code23: return typeof(int);
                case ProtocolCode.Code24: return typeof(long);
                case ProtocolCode.Code25: return typeof(byte);
                case ProtocolCode.Code26: return typeof(ushort);
                case ProtocolCode.Code27: return typeof(uint);
                case ProtocolCode.Code28: return typeof(ulong);
                case ProtocolCode.Code30: return typeof(float);
                case ProtocolCode.Code31: return typeof(double);
                case ProtocolCode.Code29: return typeof(decimal);
                case ProtocolCode.Code32: return typeof(char);
                case ProtocolCode.Code34: return typeof(string);
                case ProtocolCode.Code33: return typeof(DateTime);
                case ProtocolCode.Code35: return typeof(Guid);

                // Code1, Code19 and any other unlisted value return null, so callers must check
                // the result before using it.
                default:
                    return null;
            }
        }

    }
}
