using System;
using IXLAVO.Util;

namespace Holders
{
    /// <summary>
    /// Copies the bytes of one controller record into a record of another shape, as far as both reach.
    /// </summary>
    internal static class Cast
    {
        /// <returns>true when the source filled the whole target.</returns>
        internal static bool Into<TTarget, TSource>(ref TTarget target, TSource source) where TTarget : struct where TSource : struct
        {
            byte[] from = StructConverter.ToBytes(source);
            byte[] to = StructConverter.ToBytes(target);
            int count = Math.Min(from.Length, to.Length);
            Array.Copy(from, to, count);
            target = StructConverter.FromBytes<TTarget>(to);
            return count == to.Length;
        }
    }
}
