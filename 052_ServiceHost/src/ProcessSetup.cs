namespace ServiceHost
{
    /// <summary>
    /// The first call of Main after the debugger check, before any handler is set up. Nothing in
    /// the source shows what it sets up (no other part calls it, and it takes and returns nothing),
    /// so it sets up nothing.
    /// </summary>
    internal static class ProcessSetup
    {
        internal static void Initialize()
        {
        }
    }
}
