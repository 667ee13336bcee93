namespace TrakaPlugin
{
    /// <summary>Routes, key and reply texts of the event listener, and the connection manager's log texts.</summary>
    internal static class Constants
    {
        // The request type is the second segment of /{apikey}/{type}.
        internal const string RequestTypeModule = "module";
        internal const string RequestTypeOfflineEvent = "offline";
        internal const string RequestTypeRealtimeEvent = "realtime";

        /// <summary>The key the cabinet system puts first in the path of each call to the listener.</summary>
        internal const string SupportModuleApiKeyHeaderValue = "TrakaIntegrationModule";

        internal const string MessageBadOAuthKey = "Invalid API key";
        internal const string MessageBadModuleName = "Unknown request type";
        internal const string MessageUnexpectedRequestPath = "Unexpected request path";
        internal const string MessageNoRequestContent = "No request content";
        internal const string MessageInvalidRequestContent = "Invalid request content";
        internal const string RequestCompletedSuccessfully = "Request completed successfully";
        internal const string MessageTerminatingConnection = "Terminating connection to the cabinet system";
    }
}
