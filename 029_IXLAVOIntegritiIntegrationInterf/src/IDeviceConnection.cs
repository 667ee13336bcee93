using System.Windows.Forms;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Interface for plugins to provide a persisted connection between a device and the plugin host.
    /// </summary>
    public interface IDeviceConnection
    {
        /// <summary>
        /// Destroys the connection.
        /// </summary>
        void DestroyConnection();
        /// <summary>
        /// Connects to the device.
        /// </summary>
        /// <param name="wait">if set to <c>true</c> [wait].</param>
        /// <returns></returns>
        bool Connect(bool wait);
        /// <summary>
        /// Determines whether this instance is connected.
        /// </summary>
        /// <returns></returns>
        bool IsConnected();
    }
}
