namespace Singletons
{
    /// <summary>
    /// Names of the values the integration server reads below its registry key (ImportDispatcher).
    /// </summary>
    internal static class RegistryValues
    {
        /// <summary>1 lets the ImportDispatcher run a worker per two processors without the cap of 8.</summary>
        internal const string ALLOW_MAXIMUM_INTEGRATIONS_DB_CONCURRENCY = "AllowMaximumIntegrationDbConcurrency";
    }
}
