namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Sent in reply to the web forwarding connection request.
    /// </summary>
    public interface ISkyWebForwardingServiceConnectionResponse : IConnectionWelcomeMessage
    {
        /// <summary>
        /// When this is false, Message carries the failure text and the URL path is not meaningful.
        /// </summary>
        bool Success { get; }

        // If success, this is where the remote side can find the web server
        string RegisteredUrlPath { get; }

        // Performs the same purpose as the session token but in a limited fashion. This will be used until the session token is negotiated or the CBS decides it needs to 
        // force the session to change e.g. when it can no longer verify the clients connection based on other factors
        string SecurityToken { get; }

        // Is populated by a failure message
        string Message { get; }
    }
}
