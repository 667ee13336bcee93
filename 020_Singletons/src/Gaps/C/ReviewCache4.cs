using System;

namespace Singletons
{
    /// <summary>
    /// The review store's in-memory part (ReviewCacheBase.RAMCache); the review cache creates it
    /// with itself as owner and disposes it with itself.
    /// </summary>
    public class ReviewCache4 : IDisposable
    {
        private readonly ReviewCacheBase owner;

        public ReviewCache4(ReviewCacheBase owner)
        {
            this.owner = owner;
        }

        public void Dispose()
        {
        }
    }
}
