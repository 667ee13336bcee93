namespace Axis2NPlugin
{
    /// <summary>
    /// The texts the settings show themselves by (their ToString), which are not in the source:
    /// written from their names and format arguments.
    /// </summary>
    internal static class Axis2NPluginRes
    {
        /// <summary>{0}: the number of intercoms.</summary>
        internal static string IntercomConnectionDetailsToStringHeader => "Intercoms: {0}";

        /// <summary>{0}: the intercom's IP address, {1}: its id.</summary>
        internal static string Axis2NIntercomDetailsToStringHeader => "Intercom {0} ({1})";
    }
}
