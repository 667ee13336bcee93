/*
 * Contract for a status source that can be refreshed and reset, exposes a writable retry failure
 * count, and raises a change event.
 */
using System;

namespace Singletons
{
    public interface IStatusProvider
    {
        Level Status { get; }

        string StatusText { get; }

        int RetryFailureCount { get; set; }

        void Refresh();

        void Reset();

        event EventHandler StatusChanged;
    }
}
