/*
 * Clears the thread's SynchronizationContext for the scope's lifetime and restores the captured
 * one on Dispose. Dispose should run on the same thread, since the context is per-thread.
 */
namespace Utilities;

public sealed class SynchronizationContextScope : System.IDisposable
{
    private readonly System.Threading.SynchronizationContext _previousContext;
    public SynchronizationContextScope()
    {
        _previousContext = System.Threading.SynchronizationContext.Current;
        System.Threading.SynchronizationContext.SetSynchronizationContext(null);
    }
    public void Dispose()
    {
        System.Threading.SynchronizationContext.SetSynchronizationContext(_previousContext);
    }
}
