using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Communicate with an Advanced VoIP provider to control an intercom.
    /// </summary>
    public interface IAdvancedCallCommandProvider : IPluginDescription
    {
        /// <summary>
        /// Holds the call.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="callId">The identifier of the call.</param>
        /// <returns></returns>
        bool HoldCall(DeviceInfo device, object callId);
        /// <summary>
        /// Forwards the call.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="forwardTo">For to. (E.g forwardTo could be sipservername@sip.example </param>
        /// <param name="callId">The identifier of the call.</param>
        /// <returns></returns>
        bool ForwardCall(DeviceInfo device, string forwardTo, object callId);
        /// <summary>
        /// Monitors the intercom point.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        bool MonitorIntercomPoint(DeviceInfo device);
        bool StartCallBetweenIntercoms(DeviceInfo device, string originatorId);
        bool TransferCallToAnotherIntercom(DeviceInfo device, System.Guid newOriginatorIntercomDeviceId, string originatorId);
        bool PlayVoiceFileOnIntercom(DeviceInfo device);
    }
}
