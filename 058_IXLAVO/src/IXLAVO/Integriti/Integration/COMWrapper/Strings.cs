namespace IXLAVO.Integriti.Integration.COMWrapper
{
    /// <summary>
    /// The log texts of the INSIGHT wrapper.
    /// </summary>
    internal static class Strings
    {
        internal static string ThreadedOperatorNotRunningOp0 => "The INSIGHT worker thread is not running; the operation is queued anyway";
        internal static string NoPluginForHandleAndId0Handle1 => "No INSIGHT plugin for handle {0} (plugin {1})";
        internal static string NoPluginForHandle0 => "No INSIGHT plugin for handle {0}";
    }
}
