using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions.Extensions
{
    /// <summary>
    /// Fills a record field from the raw bytes or the flag the database entity keeps for it (031's area
    /// writer copies its stored time bytes and option flags so).
    /// </summary>
    public static class RecordFieldCopy
    {
        /// <summary>
        /// Copies the bytes into the field, low byte first, as far as both reach; the rest of the field stays.
        /// </summary>
        public static void CopyFromArray<T>(ref this T field, byte[] data) where T : struct
        {
            byte[] bytes = CommonCodebase.ToBytes(field);
            Array.Copy(data, bytes, Math.Min(data.Length, bytes.Length));
            field = CommonCodebase.FromBytes<T>(bytes);
        }

        /// <summary>
        /// Sets the field's first byte to 1 for true, 0 for false; the rest of the field stays.
        /// </summary>
        public static void CopyFromBool<T>(ref this T field, bool value) where T : struct
        {
            byte[] bytes = CommonCodebase.ToBytes(field);
            bytes[0] = (byte)(value ? 1 : 0);
            field = CommonCodebase.FromBytes<T>(bytes);
        }
    }
}
