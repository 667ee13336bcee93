namespace Singletons
{
    /// <summary>An object to lock on (named so in a debugger's lock view).</summary>
    internal sealed class SyncLock
    {
    }
}
