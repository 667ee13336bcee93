using System;

namespace Singletons
{
    /// <summary>
    /// The two 64-bit halves of a Guid (its first and last eight bytes), as the elevator client
    /// stores a user's Guid in two numeric free fields.
    /// </summary>
    internal static class GuidHalves
    {
        internal static long GetHighBits(this Guid guid) => BitConverter.ToInt64(guid.ToByteArray(), 0);

        internal static long GetLowBits(this Guid guid) => BitConverter.ToInt64(guid.ToByteArray(), 8);
    }
}
