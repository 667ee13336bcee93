namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Interface for advanced playback controls
    /// </summary>
    public interface IAdvancedCCTVPlaybackControl
    {
        /// <summary>
        /// Sends the playback command.
        /// </summary>
        /// <param name="request">The request.</param>
        void SendPlaybackCommand(AdvancedCCTVPlaybackControlRequest request);
    }
}
