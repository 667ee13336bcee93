using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Interface to receive the current call queue, and ancillary information
    /// about the device handling the call queue.
    /// </summary>
    public interface IHasIntercomQueue : IPluginDescription
    {
        /// <summary>
        /// Initialises the queue monitoring.
        /// </summary>
        /// <param name="intercomInterface">The intercom interface.</param>
        void InitialiseQueueMonitoring(IIntercomInterface intercomInterface);
        /// <summary>
        /// Requests the current call queue.
        /// </summary>
        /// <param name="device">The device.</param>
        void RequestCurrentCallQueue(DeviceInfo device);
    }
}
