using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Methods that plugins can use to interface with the plugin host, which will be an 
    /// IntegriTI service.
    /// </summary>
    public interface IHostInterface
    {
        /// <summary>
        /// Writes a message to the plugin host's trace.
        /// </summary>
        /// <param name="level">The <c><a href="R-5956-00-00-00-00-00-00-0.html">LoggingLevel</a></c> of the message.</param>
        /// <param name="message">The message to be logged.</param>
        void LogMessage(LoggingLevel level, string message);

        /// <summary>
        /// Raises an event to be recorded inside IntegriTI
        /// </summary>
        /// <param name="data"><a href="D-5374-00-00-00-00-00-00-0.html">EventData</a>: Information about the event that has occurred.</param>
        void RaiseEvent(EventData data);

        /// <summary>
        /// Notifies the host of the state of a device
        /// </summary>
        /// <param name="deviceId">The guid of the device being reported.</param>
        /// <param name="state">The <a href="R-5956-00-00-00-00-00-00-0.html">DeviceState</a>.</param>
        /// <param name="status">The status of the device.</param>
        void NotifyState(Guid deviceId, DeviceState state, string status);

        /// <summary>
        /// Requests the license information from the host.
        /// </summary>
        /// <param name="keyNumber">The key number.</param>
        /// <returns></returns>
        string RequestLicenseInfo(int keyNumber);

        /// <summary>
        /// Allows a plugin to retrieve information cached by the Interface Host
        /// </summary>
        /// <param name="deviceId">The guid of the device for which we are retrieving the state cache</param>
        /// <returns>Serialised class</returns>
        string RetrieveStateCache(Guid deviceId);
        /// <summary>
        /// Allows a plugin to store state cache associated with a device
        /// </summary>
        /// <param name="deviceId">The guid of the device for which we are saving the state cache</param>
        /// <param name="data">Serialised data</param>
        void SetStateCache(Guid deviceId, string data);
    }
}
