namespace Singletons
{
    /// <summary>
    /// Settings the client takes from the server when a connection is made.
    /// </summary>
    internal static class ConfigurationManager
    {
        /// <summary>
        /// Called once a connection is in place and before the session loads from it. The caller
        /// does not say which settings come from the server, and none are known yet, so nothing
        /// is read here.
        /// </summary>
        internal static void LoadConfigurationFromServer()
        {
        }
    }
}
