/*
 * Base class for viewer forms whose device comes from a plugin. Initialize looks the plugin up by
 * ID through the viewer server's plugin manager and stops with a status message when none is
 * found. Otherwise it runs the base initialisation and then the subclass's InitialiseViewer. Mouse
 * moves with the left button held let the user drag the viewer out as a device reference.
 */
using System;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    public abstract class IntegrationViewerForm : ViewerForm
    {
        /// <summary>
        /// Set by Initialize and read by subclasses in InitialiseViewer; null when the plugin
        /// lookup failed.
        /// </summary>
        protected IPluginDescription m_pluginDescription;

        public DeviceInfo DeviceInfo { get; set; }

        protected abstract void InitialiseViewer();
    
        public IntegrationViewerForm(int viewerId, IntPtr parentWindowHandle)
            : base(viewerId, parentWindowHandle)
        {
        }

        public override void Initialize(Guid pluginId, DeviceInfo cameraInfo)
        {
            // DeviceInfo is stored before the lookup, so it is set even when the plugin is
            // missing.
            DeviceInfo = cameraInfo;
            m_pluginDescription = ViewerServer.Instance.PluginManager.GetInterface(pluginId);

            if (m_pluginDescription == null)
            {
                UpdateStatusText("Could not create viewer.\nCould not locate plugin");
                Log.Write(LogLevel.WARNING, "Unable to create Viewer, could not locate PluginDescription for ID {0}", pluginId);
                return;
            }

            // Base initialisation and InitialiseViewer run only after a plugin is found.
            base.Initialize(pluginId, cameraInfo);

            InitialiseViewer();
        }

        public override void HandleMouseMove(DateTimeOffset mouseDownTime)
        {
            base.HandleMouseMove(mouseDownTime);

            // A drag starts only when more than 100 ms have passed since mouse-down, the left
            // button is still held and the cursor is inside the form; a move 80 ms after
            // mouse-down does nothing.
            if ((DateTimeOffset.Now - mouseDownTime > TimeSpan.FromMilliseconds(100)))
            {
                if (Control.MouseButtons == MouseButtons.Left)
                {
                    if (ClientRectangle.Contains(PointToClient(MousePosition)))
                    {
                        // The device type passes through two conversions, with Camera given as the
                        // second argument, to get the type used in the drag payload's typed
                        // identifier.
                        var type = IXLAVO.Integriti.DbObjects.IntegratedDevice.ConvertDeviceType(IntegrationHelper.ConvertDeviceType(this.DeviceInfo.DeviceType, IntegratedDeviceType.Camera));
                        var data = new CCTVViewerDragDropData(Handle, new IXLAVO.ORM.TypedIdentifier(type, this.DeviceInfo.ID));
                        // DoDragDrop blocks until the drop ends; the payload carries this form's
                        // window handle and the device's typed identifier.
                        DoDragDrop(data, DragDropEffects.Move);
                    }
                }
            }
        }
    }
}
