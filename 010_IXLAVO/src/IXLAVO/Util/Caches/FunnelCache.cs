namespace IXLAVO.Util.Caches {
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Implements a caching wrapper to avoid 1 (several) foreground operation(s) from triggering a follow of expensive
    /// operation (resource retrieval) due to cache staleness, at the same time in parallel.
    /// </summary>
    /// <remarks>
    /// FunnelCache implements a similar functionality to the Funnel Delegate, but with 3 relevant differences compared to funnel delegate:
    /// - Only produce at most 1 (one) asynchronous operation when multiple readers are fighting for read access at the
    ///   same time, when the entity is stale and an asynchronous operation is required. There will also be at most 1
    ///  (one) foreground operation that is acting as the factory.
    /// - Blocking: if the cached entity exceeds its maximum lifetime, cache consumers will be synchronously blocked.
    /// - Refresh ahead. Can be given a refresh-ahead duration to perorm a non blocking prefetch operation, before
    ///   opperational need to.
    /// </remarks>
    /// <typeparam name="T">Type that is being cached.</typeparam>
    public class FunnelCache<T> {
        #region Properties

        private bool _resourceIsCached;

        private T _resource;
        private TimeSpan _cacheDuration;
        private readonly IDateTimeGetter _dateTimeGetter;
        private DateTime _cachedWhen = DateTime.MinValue;
        private TimeSpan _refreshAheadDuration;

        private readonly Func<T> _resourceFactory;
        private readonly object _resourceAsyncLocker = new object();
        private Task<T> _resourceUpdateTask;
        private Action<Exception> _onException;

        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instances of the <see cref="FunnelCache{T}" /> class.
        /// </summary>
        /// <param name="resourceFactory">Delegate that is responsible for producing the cached resource.</param>
        /// <param name="cacheDuration">Cache timeout (duration).</param>
        public FunnelCache(Func<T> resourceFactory, TimeSpan cacheDuration)
                : this(resourceFactory, cacheDuration, new RealDateTimeGetter()) {
        }

        /// <summary>
        /// Initializes a new instances of the <see cref="FunnelCache{T}" /> class.
        /// </summary>
        /// <param name="resourceFactory">Delegate that is responsible for producing the cached resource.</param>
        /// <param name="cacheDuration">Cache timeout (duration).</param>
        /// <param name="dateTimeGetter">DateTime interface for abstracting away datetime handling (i.e. for having a mockup for unit testing).</param>
        public FunnelCache(Func<T> resourceFactory, TimeSpan cacheDuration, IDateTimeGetter dateTimeGetter) {
            // A null time source is not rejected and will fail on the first expiry check.
            if (resourceFactory == null) throw new ArgumentNullException("resourceFactory");
            _resourceFactory = resourceFactory;
            _cacheDuration = cacheDuration;
            _dateTimeGetter = dateTimeGetter;
        }

        /// <summary>
        /// Enables pre-fetching of the cached resource when the <paramref name="refreshAheadDuration" /> lower than the 
        /// raminder of the cache's usability.
        /// </summary>
        /// <remarks>
        /// Will be ignored if not (all) the stale detection is occuring immediately before the cache's expiration.
        /// Note that <paramref name="refreshAheadDuration" /> must be shorter than the cache's lifetime (duration).
        /// </remarks>
        /// <param name="refreshAheadDuration">
        /// <see cref="TimeSpan" /> before cache expiration that a refresh-ahead is inititiated.
        /// </param>
        public FunnelCache<T> RefreshAhead(TimeSpan? refreshAheadDuration) {
            // Zero means the refresh-ahead window starts only at expiry, so no early refresh ever
            // happens.
            _refreshAheadDuration = refreshAheadDuration ?? TimeSpan.Zero;
            return this;
        }

        /// <summary>
        /// Delegate used to process/log exceptions thrown by the resource factory.
        /// </summary>
        public FunnelCache<T> OnException(Action<Exception> onFault) {
            if (onFault == null) throw new ArgumentNullException("onFault");
            _onException = onFault;
            return this;
        }

        /// <summary>
        /// Last instant the cached value may be returned; with the MinValue default for the cached
        /// time this lies in the distant past, so an uncached instance always counts as expired.
        /// </summary>
        DateTime OkUntil { get { return _cachedWhen + _cacheDuration; } }

        /// <summary>
        /// Start of the refresh-ahead window. With a duration of 10 min and refresh ahead of 2 min,
        /// a value cached at 12:00 starts a background refresh after 12:08 and blocks callers from
        /// 12:10.
        /// </summary>
        DateTime RefreshAheadUntil { get { return _cachedWhen + _cacheDuration - _refreshAheadDuration; } }

        #endregion
        #region GetResource

        /// <summary>
        /// Synchronous call to retrieve the instance's resource.
        /// </summary>
        public T Get() {
            // The flag is cleared when the factory throws, so the next caller waits for a fresh
            // attempt instead of reading a stale or default value.
            if (!_resourceIsCached) //First time or after something went wrong
                return TriggerResourceFactory().GetAwaiter().GetResult();

            DateTime now = _dateTimeGetter.GetUtcNow();

            if (now >= OkUntil) //Can't continue with expired resource, wait for resource factory
                return TriggerResourceFactory().GetAwaiter().GetResult();

            // Fire-and-forget: the current value is still valid and is returned at once, while the
            // shared task refreshes it; a fault in that task is not observed here.
            if (now > RefreshAheadUntil) //Optionally, refresh resource for next query
                TriggerResourceFactory();//not awaited

            return _resource;
        }

        /// <summary>
        /// Asynchronous call to retrieve the instance's resource.
        /// </summary>
        public async Task<T> GetAsync() {
            if (!_resourceIsCached) //First time or after something went wrong
                return await TriggerResourceFactory().ConfigureAwait(false);

            DateTime now = _dateTimeGetter.GetUtcNow();

            if (now >= OkUntil) //Can't continue with expired resource, wait for resource factory
                return await TriggerResourceFactory().ConfigureAwait(false);

            if (now > RefreshAheadUntil) //Optionally, refresh resource for next query
#pragma warning disable 4014
                TriggerResourceFactory();
#pragma warning restore 4014

            return _resource;
        }

        async Task<T> TriggerResourceFactory() {
            // The lock lets only one caller replace a finished task, so concurrent callers share
            // one factory run and all await the same result or exception.
            lock (_resourceAsyncLocker)
                if (_resourceUpdateTask == null || _resourceUpdateTask.IsFaulted || _resourceUpdateTask.IsCanceled || _resourceUpdateTask.IsCompleted)
                    _resourceUpdateTask = Task.Run(UpdateResourceCore);

            return await _resourceUpdateTask.ConfigureAwait(false);
        }

        /// <summary>
        /// Runs on the thread pool outside the lock; the resource is written before the timestamp
        /// and the flag, so a reader that sees the flag set also gets the new value.
        /// </summary>
        T UpdateResourceCore() {
            try {
                _resource = _resourceFactory();
                _cachedWhen = _dateTimeGetter.GetUtcNow();
                _resourceIsCached = true;
                return _resource;
            }
            catch (Exception x) {
                _onException?.Invoke(x);
                _resourceIsCached = false;
                throw;
            }
        }
        #endregion
    }
}
