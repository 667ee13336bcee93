/*
 * Shows a CCTV viewer collection centred on one camera endpoint and the cameras around it, inside
 * a dockable panel. CameraId is the stored identity, and Device loads the endpoint from it only
 * when the cached one differs. Setting Device from outside asks the viewer to show the cameras
 * around that device, then reads back the viewer's centre device, so CameraId follows what the
 * viewer really shows. When the viewer reports changed capabilities after initialisation, the
 * handler sets Device with m_deviceAddedFromViewer raised, so the setter only syncs state and does
 * not push the device back into the viewer.
 */
using App.Schematics;
using IXLAVO.Integriti.Client.UI;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.RPC;
using IXLAVO.UI;
using IXLAVO.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class SurroundingCamerasDockPanel : ManagedDockPanel
    {
        private IntegratedDeviceEndpoint m_integratedDevice;
        /// <summary>
        /// True only while the capability handler assigns Device; it stops the setter calling
        /// ShowSurroundingCameras again.
        /// </summary>
        private bool m_deviceAddedFromViewer;
        /// <summary>
        /// Set at the end of CreatePanel. Capability events that arrive before then only update the
        /// header.
        /// </summary>
        private bool m_bInitialised;

        protected override object Icon
        {
            get
            {
                return (object)EntityInfo.Registry.GetTypeInfo(typeof(CCTVCamera))?.IconSvg ?? EntityInfo.Registry.GetTypeInfo(typeof(CCTVCamera))?.SmallIconImage;
            }
        }

        [XmlIgnore]
        public CctvViewerCollection CCTVFrame { get; private set; }
        public override bool HasDefaultPanel { get { return true; } }

        [XmlIgnore]
        public IntegratedDeviceEndpoint Device
        {
            get
            {
                if (CameraId != Guid.Empty)
                {
                    // Fetches again only when the cached endpoint's ID differs from CameraId.
                    if (m_integratedDevice?.ID != CameraId)
                    {
                        m_integratedDevice = ClientContext.ClientSession.DataServices.GetObjectById<IntegratedDeviceEndpoint>(CameraId);
                        var attrs = m_integratedDevice?.Parent?.Attributes;
                    }
                }
                return m_integratedDevice;
            }
            set
            {
                // The setter uses CCTVFrame without a null check, so it must not run before
                // CreatePanel or after the panel has closed.
                if (!m_deviceAddedFromViewer)
                {
                    var attrs = value?.Parent?.Attributes;
                    this.CCTVFrame.ShowSurroundingCameras(value);
                }

                // The viewer's centre device is the result, not the assigned value, so Device and
                // CameraId always match the viewer.
                m_integratedDevice = CCTVFrame.SurroundingCenterDevice;
                this.CameraId = m_integratedDevice?.ID ?? Guid.Empty;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public Guid CameraId
        {
            get;
            set;
        }

        public override void CreatePanel()
        {
            base.CreatePanel();
            CCTVFrame = new CctvViewerCollection();
            CCTVFrame.Show();
            CCTVFrame.Dock = System.Windows.Forms.DockStyle.Fill;
            ParentControl.Controls.Add(CCTVFrame);
            // The panel cannot shrink below the viewer's own minimum size.
            Panel.MinimumSize = CCTVFrame.MinimumSize;
            CCTVFrame.CapabilitiesChanged += Viewer_ViewerMapChanged;
            CCTVFrame.PlaybackCommandChanged += CCTVFrame_PlaybackModeChanged;

            // Device comes from a CameraId set before creation, so a stored camera is shown again
            // when the panel opens.
            if (Device != null)
            {
                CCTVFrame.ShowSurroundingCameras(Device);
            }

            m_bInitialised = true;
        }

        private void CCTVFrame_PlaybackModeChanged(object sender, EventArgs<PlaybackCommand> e)
        {
            if (CCTVFrame == null) return;
            Panel.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                UpdatePanelTextAndHeader(CCTVFrame.DisplayTitle);
            }));
        }

        private void Viewer_ViewerMapChanged(object sender, EventArgs e)
        {
            //update panel
            if (CCTVFrame == null) return;
            Panel.Invoke(new System.Windows.Forms.MethodInvoker(() =>
            {
                UpdatePanelTextAndHeader(CCTVFrame.DisplayTitle);
            }));

            if (!m_bInitialised) return;
            // The flag is raised only around this assignment, so the setter takes the viewer's
            // centre device as it is.
            m_deviceAddedFromViewer = true;
            Device = CCTVFrame.SurroundingCenterDevice;
            m_deviceAddedFromViewer = false;
        }

        protected override void OnPanelClosing()
        {
            // The viewer is closed while the panel is still closing; OnPanelClosed then disposes
            // it.
            CCTVFrame?.Close();
        }

        protected override void OnPanelClosed()
        {
            base.OnPanelClosed();
            CCTVFrame?.Dispose();
            CCTVFrame = null;
            DisposePanel();
            RaiseClosed();
        }
    }
}
