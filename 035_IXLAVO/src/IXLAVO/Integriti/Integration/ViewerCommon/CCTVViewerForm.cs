/*
 * Shows a live device view supplied by a plugin. Initialisation asks the plugin description for a
 * device connection and keeps it as ViewerInterface only if it is an IDeviceViewer. It then gives
 * the viewer this form and the base notification object, and connects it. Failures are reported in
 * the status text and the log instead of being thrown. DestroyViewer tears down the connection and
 * clears the reference.
 */
using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    public class CCTVViewerForm : IntegrationViewerForm
    {
        public CCTVViewerForm(int viewerId, IntPtr parentWindowHandle)
            : base(viewerId, parentWindowHandle)
        {
        }

        /// <summary>
        /// Backed by the base ViewerInterface; yields null when that object is not an
        /// IDeviceViewer.
        /// </summary>
        public IDeviceViewer VidViewer
        {
            get { return ViewerInterface as IDeviceViewer; }
            private set { ViewerInterface = value; }
        }

        protected override void InitialiseViewer()
        {
            this.VidViewer = this.m_pluginDescription.CreateDeviceConnection(this.DeviceInfo) as IDeviceViewer;
            if (this.VidViewer == null)
            {
                this.UpdateStatusText(TS.TranslateFS("Error occurred while creating CCTV Viewer for '{0}'", this.DeviceInfo));
                Log.Write(LogLevel.DEBUG, "Unable to create Viewer, null returned from the plugin description");
                return;
            }

            Log.Write(LogLevel.DEBUG, "Created new viewer. ID = {0}", this.m_viewerId);

            try
            {
                // The viewer receives its host form and notification sink before Connect is
                // called.
                this.VidViewer.InitialiseUI(this, m_viewerNotification);
                this.VidViewer.Connect(true);

                this.m_statusText.SendToBack();
            }
            catch (Exception ex)
            {
                this.UpdateStatusText(TS.TranslateFS("Error occurred while initializing CCTV Viewer for '{0}':\r\n{1}", this.DeviceInfo, ex.Message));
                Log.WriteException(LogLevel.ERROR, ex, "Error occurred while initializing CCTV Viewer");
            }
        }

        protected override void DestroyViewer()
        {
            // The null-conditional makes this do nothing for a viewer that never got a connection.
            this.VidViewer?.DestroyConnection();
            this.VidViewer = null;
        }
    }
}
