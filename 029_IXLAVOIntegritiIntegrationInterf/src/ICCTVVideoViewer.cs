namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides an interface for video viewing control
    /// </summary>
    public interface ICCTVVideoViewer : IDeviceViewer
    {
        /// <summary>
        /// Sends the live command.
        /// </summary>
        void SendLiveCommand();
    }
}
