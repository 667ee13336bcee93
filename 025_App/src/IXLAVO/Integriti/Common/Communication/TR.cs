namespace IXLAVO.Integriti.Common.Communication
{
    /// <summary>
    /// Property-grid category names shared by the communication service settings; the same texts
    /// stand as literals in the other settings classes.
    /// </summary>
    internal static class TR
    {
        public const string cBasicConfiguration = "Basic Configuration";
        public const string cConnectionSettings = "Connection Settings";
        public const string cSecurity = "Security";
        public const string cSchindlerCustomFields = "Schindler Custom Fields";
        public const string cSchindlerUserSynchronizationSettings = "Schindler User Synchronization Settings";
        public const string cSynchronization = "Synchronization";
        public const string cHeartbeat = "Heartbeat";
    }
}
