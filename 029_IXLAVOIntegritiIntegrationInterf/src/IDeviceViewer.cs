using System.Windows.Forms;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Interface for UI for viewing specific device types.
    /// </summary>
    public interface IDeviceViewer : IDeviceConnection
    {
        /// <summary>
        /// Initialises the UI.
        /// </summary>
        /// <param name="parentPanel">The parent panel.</param>
        /// <param name="notifier">The notifier.</param>
        /// <returns></returns>
        bool InitialiseUI(Control parentPanel, IViewerNotification notifier);
    }
}
