using System;

// Namespace the entity manager's time period piece imports; nothing of it is used there, so it
// holds nothing here.
namespace TorreNo.DormakabaDLLWrapper
{
}

// Namespaces the entity manager's sync piece imports; nothing of them is used there, so they hold
// nothing here.
namespace IXLAVO.Util.Flatbuffers
{
}

namespace IXLAVO.Util.Flatbuffers.Renrara.Enum
{
}

namespace IXLAVO.Util.Flatbuffers.Renrara.Schema
{
}

namespace TorreNo
{
    /// <summary>
    /// Raised by the entity manager when a synced entity has a third party id the host should
    /// store.
    /// </summary>
    public class DormakabaThirdPartyIDUpdate : EventArgs
    {
        public long EntityID { get; set; }
        public string ThirdPartyID { get; set; }
        public string FriendlyName { get; set; }
        public IXLAVO.Integriti.DbObjects.EntityType EntityType { get; set; }
        /// <summary>The id is the user's own id in the lock system rather than a synced result.</summary>
        public bool IsUserId { get; set; }
        /// <summary>For a door: its controller and the ports it reads on.</summary>
        public int ControllerId { get; set; }
        public long? ReaderId { get; set; }
        public long? DoorId { get; set; }
    }
}

namespace IRUtil
{
    /// <summary>
    /// Byte conversions of card ids the entity manager uses (big-endian, as the hex text of a
    /// number is written).
    /// </summary>
    internal static class Util
    {
        /// <summary>The number's bytes, most significant first, without leading zero bytes.</summary>
        internal static byte[] LongToByteArray(long value)
        {
            var bytes = System.BitConverter.GetBytes(value);
            if (System.BitConverter.IsLittleEndian)
                System.Array.Reverse(bytes);
            int start = 0;
            while (start < bytes.Length - 1 && bytes[start] == 0)
                start++;
            var result = new byte[bytes.Length - start];
            System.Array.Copy(bytes, start, result, 0, result.Length);
            return result;
        }

        /// <summary>The bytes, most significant first, read as an unsigned 64-bit number in decimal.</summary>
        internal static string convertByteArrayToDecUint64(byte[] bytes)
        {
            ulong value = 0;
            foreach (var b in bytes)
                value = (value << 8) | b;
            return value.ToString();
        }
    }
}
