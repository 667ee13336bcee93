using System;

namespace Singletons
{
    /// <summary>The server's clock as the review cache reads it.</summary>
    internal static class IntegritiTime
    {
        internal static DateTimeOffset Now => DateTimeOffset.Now;
    }
}
