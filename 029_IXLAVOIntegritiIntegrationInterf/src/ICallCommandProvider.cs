using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Communicate with a VoIP provider to control an intercom.
    /// </summary>
    public interface ICallCommandProvider : IPluginDescription
    {
        /// <summary>
        /// Initialises the call.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        bool InitialiseCall(DeviceInfo device);
        /// <summary>
        /// Answers the call.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="callId">The identifier of the call.  For a plugin to hold state between invocations of the plugin screen, 
        /// the plugin should cache the callId and do nothing in this method if it has a cached callId.</param>
        /// <returns></returns>
        bool AnswerCall(DeviceInfo device, object callId);
        /// <summary>
        /// Ends the call.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="callId">The identifier of the call.</param>
        /// <returns></returns>
        bool EndCall(DeviceInfo device, object callId);
    }
}
