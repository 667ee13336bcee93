using System;
using System.Threading.Tasks;

namespace Utilities {
    /// <summary>
    /// Caches the result of factory for timeToLive; once lastRefresh plus timeToLive minus
    /// refreshAhead has passed, reads still return the cached value but also start a background
    /// reload.
    /// </summary>
    public class AsyncLazy<SettingValue> {
        private readonly object syncRoot = new();
        private bool hasValue = false;
        private SettingValue value = default!;
        private DateTime lastRefresh = DateTime.MinValue;
        private TimeSpan timeToLive;
        private readonly ITimeSource timeSource = null!;
        /// <summary>
        /// Zero makes RefreshAt equal ExpiresAt, so no early refresh window exists.
        /// </summary>
        private TimeSpan refreshAhead = TimeSpan.Zero;
        private readonly Func<SettingValue> factory = null!;

        private Task<SettingValue>? refreshTask = null;

        private Action<Exception>? errorHandler = null;

        public AsyncLazy(Func<SettingValue> factory, TimeSpan timeToLive)
            : this(factory, timeToLive, new SystemClock()) {
        }

        public AsyncLazy(Func<SettingValue> factory, TimeSpan timeToLive, ITimeSource timeSource) {
            this.factory = factory ?? throw new ArgumentNullException(ErrorMessages.Resolve(18857));
            this.timeToLive = timeToLive;
            this.timeSource = timeSource;
        }

        public AsyncLazy<SettingValue> WithRefreshAhead(TimeSpan? refreshAhead) {
            // Passing null resets the window to zero.
            this.refreshAhead = refreshAhead ?? TimeSpan.Zero;
            return this;
        }

        public AsyncLazy<SettingValue> WithErrorHandler(Action<Exception> errorHandler) {
            this.errorHandler = errorHandler ?? throw new ArgumentNullException(ErrorMessages.Resolve(18842));
            return this;
        }

        public SettingValue GetValue()
        {
            if (!hasValue)
            {
                // With nothing cached, the caller blocks until LoadValue finishes on the thread
                // pool, and any factory exception is rethrown here.
                return RefreshAsync().GetAwaiter().GetResult();
            }
            else
            {
                var c = timeSource.UtcNow();
                // Example: lastRefresh at minute 0, timeToLive 10 minutes, refreshAhead 2 minutes;
                // a read at minute 9 returns the cached value and starts a reload, while a read at
                // minute 10 waits for a new value.
                if (c < ExpiresAt)
                {
                    // Early refresh logic
                    if (c > RefreshAt)
                    {
                        // The task is discarded, so a failure here reaches only errorHandler, not
                        // the caller, and the cached value stays in use.
                        _ = RefreshAsync(); // fire and forget
                    }
                    return value;
                }
                else
                {
                    return RefreshAsync().GetAwaiter().GetResult();
                }
            }
        }

        public async Task<SettingValue> GetValueAsync() {
            if (!hasValue) {
                return await RefreshAsync();
            }
            
            // Early refresh check
            var c = timeSource.UtcNow();
            if (c < ExpiresAt)
            {
                if (c > RefreshAt)
                {
                    _ = RefreshAsync(); // fire and forget
                }
                return value;
            }
            return await RefreshAsync();
        }

        private DateTime ExpiresAt => lastRefresh + timeToLive;
        private DateTime RefreshAt => lastRefresh + timeToLive - refreshAhead;
        
        private async Task<SettingValue> RefreshAsync()
        {
            // The lock makes concurrent callers share one in-flight refreshTask instead of each
            // running factory.
            lock (syncRoot)
            {
                // 檢查是否已有進行中的任務
                if (refreshTask != null) {
                    // Any finished task, faulted or not, is dropped so the next call starts a
                    // fresh load.
                    if (refreshTask.IsFaulted || refreshTask.IsCanceled || refreshTask.IsCompleted) {
                        refreshTask = null; // 清除過期的任務
                    }
                }
                
                // 創建新的異步刷新任務
                if (refreshTask == null) {
                    refreshTask = Task.Run(LoadValue);
                }
            }
            // Awaiting happens outside the lock; a faulted task rethrows the factory's exception
            // to every waiter.
            return await refreshTask;
        }

        private SettingValue LoadValue() {
            try {
                value = factory();
                // The timestamp is taken after factory returns, so the TTL counts from load
                // completion.
                lastRefresh = timeSource.UtcNow();
                hasValue = true;
                return value;
            }
            catch (Exception exception) {
                errorHandler?.Invoke(exception);
                // Clearing hasValue makes the next read wait for a load again.
                hasValue = false;
                throw;
            }
        }
    }
}
