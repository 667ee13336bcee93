namespace Annotations
{
    /// <summary>
    /// The program's own folder, under which LogDispatcher places its logs.
    /// </summary>
    internal static class Util
    {
        internal static string MyPath => IXLAVO.Util.Misc.GetAssemblyDirectory();
    }
}
