namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides Advanced CCTV PTZ controls
    /// </summary>
    public interface IAdvancedCCTVPtzControl
    {
        /// <summary>
        /// Sends the PTZ command.
        /// </summary>
        /// <param name="request">The request.</param>
        void SendPTZCommand(AdvancedCCTVPtzControlRequest request);
    }
}
