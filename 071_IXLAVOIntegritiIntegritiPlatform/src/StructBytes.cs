using IXLAVO.Util;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Struct/byte conversions the packet code calls as extensions; they hand on to IXLAVO.Util.StructConverter.
    /// </summary>
    internal static class StructBytes
    {
        public static byte[] ToByteArray<T>(this T value) where T : struct
        {
            return StructConverter.ToBytes(value);
        }

        public static T ByteArrayToStructure<T>(this byte[] bytes) where T : struct
        {
            return StructConverter.FromBytes<T>(bytes);
        }
    }
}

namespace IXLAVO.Util
{
    /// <summary>
    /// IXLAVO.Util.Marshal as 071's packet code names it; internal so it never clashes with System.Runtime.InteropServices.Marshal elsewhere.
    /// </summary>
    internal static class Marshal
    {
        public static T BytesToStruct<T>(byte[] bytes) where T : struct
        {
            return StructConverter.FromBytes<T>(bytes);
        }
    }
}
