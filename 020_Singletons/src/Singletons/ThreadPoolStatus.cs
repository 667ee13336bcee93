using System.Threading;

namespace Singletons
{
    /// <summary>
    /// The thread pool's limits at one moment, logged by the parallel review-identity loaders
    /// (PagedIdentityList) beside each partition they read.
    /// </summary>
    internal struct ThreadPoolStatus
    {
        /// <summary>The most worker and completion-port threads the pool allows.</summary>
        public (int WorkerThreads, int CompletionPortThreads) MaxThreads { get; private set; }

        public static ThreadPoolStatus Capture()
        {
            ThreadPool.GetMaxThreads(out int workerThreads, out int completionPortThreads);
            return new ThreadPoolStatus { MaxThreads = (workerThreads, completionPortThreads) };
        }
    }
}
