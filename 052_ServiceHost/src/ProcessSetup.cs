namespace ServiceHost
{
    /// <summary>
    /// The first call of Main after the debugger check, before any handler is set up. Nothing in
    /// the source shows what it sets up (no other part calls it, and it takes and returns nothing),
    /// so it sets up nothing.
    /// </summary>
    internal static class ca1369160ef0ea2d971ee570212c5fad1
    {
        internal static void c27ca363780a20b4ee7015536906ffef7()
        {
        }
    }
}
