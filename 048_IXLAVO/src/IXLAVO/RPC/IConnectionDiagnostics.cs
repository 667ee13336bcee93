/*
 * Read-only connection statistics: the start time, the time of the last receipt, and the TxCount
 * and RxCount counters.
 */
using System;
namespace IXLAVO.RPC
{
    public interface IConnectionDiagnostics
    {
        DateTimeOffset TimeStarted { get; }
        DateTimeOffset TimeLastReceived { get; }
        long TxCount { get; }
        long RxCount { get; }
    }
}
