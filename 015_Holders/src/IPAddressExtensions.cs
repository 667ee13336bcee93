using System.Net;

namespace Holders
{
    internal static class IPAddressExtensions
    {
        /// <summary>The address masked bit by bit (network address of address/mask).</summary>
        internal static IPAddress And(this IPAddress address, IPAddress mask)
        {
            byte[] bytes = address.GetAddressBytes();
            byte[] maskBytes = mask.GetAddressBytes();
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] &= maskBytes[i];
            }
            return new IPAddress(bytes);
        }
    }
}
