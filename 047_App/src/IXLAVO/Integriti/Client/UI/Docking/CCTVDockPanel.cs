/*
 * Hosts a CCTV viewer (CctvViewerCollection) inside a managed dock panel and keeps the panel's
 * serialisable state in step with it. Before CreatePanel runs, the layout ID, layout configuration
 * ID, playback-minimised flag and camera IDs are kept in fields or serialised properties.
 * CreatePanel builds the viewer, applies the layout ID in preference to the configuration ID, and
 * loads the cameras that GetDevices resolves. After that, viewer capability changes are debounced,
 * then refresh the panel title and copy the viewer's device list back into CameraIdsSerialized.
 * Closing saves the pinned control bars and the device list before the viewer is closed and
 * disposed.
 */
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class CCTVDockPanel :  ManagedDockPanel
    {
        /// <summary>
        /// Holds a layout ID assigned before the viewer exists; CreatePanel reads it once to load
        /// the layout.
        /// </summary>
        private Guid m_cctvLayoutId = Guid.Empty;
        /// <summary>
        /// Used when CCTVFrame is null, both for reads of PlaybackControlsMinimised and for the
        /// splitter state of a new viewer.
        /// </summary>
        private bool m_playbackControlsMimimised = false;
        private Guid m_layoutConfigID = Guid.Empty;
        /// <summary>
        /// Set only at the end of CreatePanel; until then OnViewerMapChanged updates the title but
        /// does not rewrite the device list, so startup events cannot overwrite the serialised
        /// camera IDs before the viewer has been filled.
        /// </summary>
        private bool m_bInitialised = false;
        private List<IntegratedDeviceWithAssociation> m_integratedDevices = new List<IntegratedDeviceWithAssociation>();
        private ThrottledAction m_throttleUpdateTitleText = new ThrottledAction(TimeSpan.FromMilliseconds(250));

        public CCTVDockPanel() : base()
        {

        }

        protected override object Icon
        {
            get
            {
                var entityInfo = EntityInfo.Registry.GetTypeInfo(typeof(CCTVCamera));
                return (object)entityInfo?.IconSvg ?? entityInfo?.SmallIconImage;
            }
        }
        [XmlIgnore]
        public CctvViewerCollection CCTVFrame { get; private set; }

        public override bool HasDefaultPanel => true;

        public List<IntegratedDeviceWithAssociation> GetDevices()
        {
            // Only need to do this once for initialising after serilisation
            if (CameraIdsSerialized != null && CameraIdsSerialized.Count > 0 && m_integratedDevices.Count != CameraIdsSerialized.Count)
            {
                var cctvDevices = ClientContext.ClientSession.DataServices.CreateQuery<IntegratedDeviceEndpoint>().Where(Filter.AnyOf("ID", CameraIdsSerialized)).List();
                PrepareDevices(cctvDevices);

                m_integratedDevices.Clear();
                // Projecting from the serialised IDs keeps their stored order, the null filter
                // drops IDs with no matching endpoint, and a repeated ID yields a repeated device.
                foreach (var cctv in CameraIdsSerialized.Select(c => cctvDevices.FirstOrDefault(de => de.ID == c)).Where(c => c != null))
                {
                    m_integratedDevices.Add(new IntegratedDeviceWithAssociation(cctv, cctv.DefaultPtzPreset, -1));
                }

            }

            return m_integratedDevices;
        }

        /// <summary>
        /// Needs CreatePanel to have run, since CCTVFrame is used directly; re-reading the viewer
        /// afterwards makes CameraIdsSerialized match what is actually shown.
        /// </summary>
        public void AddDevicesToViewer(List<IntegratedDeviceWithAssociation> devices, bool clearCurrentView)
        {

            PrepareDevices(devices.Select(c => c.Device).OfType<IntegratedDeviceEndpoint>().ToList());
            CCTVFrame.AddDevices(devices, clearCurrentView);
            UpdateDevicesFromViewer();
        }

        private void UpdateDevicesFromViewer()
        {
            // Devices rebuilt from the viewer carry an empty preset string rather than the one
            // they were added with.
            m_integratedDevices = CCTVFrame.GetDeviceEndpoints().Select(c => new IntegratedDeviceWithAssociation(c, "", -1)).ToList();
            CameraIdsSerialized = m_integratedDevices.Select(c => c.Device.ID).ToList();
        }

        public Guid CCTVLayoutID
        {
            // The getter reads the live viewer, while the setter only stores the ID for
            // CreatePanel to load.
            get => CCTVLayout?.ID ?? Guid.Empty;
            set { m_cctvLayoutId = value; }
        }

        [XmlIgnore]
        public CCTVLayout CCTVLayout
        {
            get { return CCTVFrame.CctvLayout; }
            set { CCTVFrame.CctvLayout = value; }
        }

        private void PrepareDevices(List<IntegratedDeviceEndpoint> devices)
        {
            foreach (var device in devices.Where(d => d.Parent != null))
            {
                var config = device.Parent.Attributes;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]

        public List<Guid> CameraIdsSerialized { get; set; }
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public List<bool> ControlBarsPinned { get; set; }

        public bool PlaybackControlsMinimised
        {
            // Once the viewer exists its splitter state wins over the stored flag.
            get { return CCTVFrame?.IsSplitterCollapsed ?? m_playbackControlsMimimised; }
            set
            {
                
                m_playbackControlsMimimised = value;
                if (CCTVFrame != null)
                    CCTVFrame.IsSplitterCollapsed = value;
            }
        }

        public Guid LayoutConfigID
        {
            get { return CCTVFrame.LayoutConfiguration?.ID ?? Guid.Empty; }
            set
            {
                m_layoutConfigID = value;
                if (CCTVFrame != null)
                    CCTVFrame.LayoutConfiguration = new ViewerLayoutConfiguration() { ID = m_layoutConfigID };
            }
        }

        public override void CreatePanel()
        {
            base.CreatePanel();

            // The splitter starts from the stored flag, so a value deserialised before the panel
            // was created still takes effect.
            CCTVFrame = new CctvViewerCollection { Dock = DockStyle.Fill, IsSplitterCollapsed = m_playbackControlsMimimised};
            CCTVFrame.Show();

            ParentControl.Controls.Add(CCTVFrame);

            Panel.MinimumSize = CCTVFrame.MinimumSize;
            CCTVFrame.CapabilitiesChanged += Viewer_ViewerMapChanged;
            CCTVFrame.PlaybackCommandChanged += CCTVFrame_PlaybackModeChanged;


            // A layout ID takes precedence; the configuration ID is applied only when no layout ID
            // was stored.
            if (m_cctvLayoutId != Guid.Empty)
            {
                CCTVFrame.CctvLayout = ClientContext.ClientSession.DataServices.GetObjectById<CCTVLayout>(m_cctvLayoutId);
            }
            else if(m_layoutConfigID!=Guid.Empty)
            {
                CCTVFrame.LayoutConfiguration= new ViewerLayoutConfiguration() { ID = m_layoutConfigID };
            }
            // ControlBarsPinned, saved on the last close, is passed along with the resolved
            // devices so the viewer can restore pinned state.
            CCTVFrame.AddDevices(GetDevices(), true, ControlBarsPinned);
            m_bInitialised = true;
        }


        private void CCTVFrame_PlaybackModeChanged(object sender, IXLAVO.Util.EventArgs<IXLAVO.Integriti.Integration.Interface.InterfaceTypes.PlaybackCommand> e)
        {
            if (CCTVFrame == null) return;
            // Invoke runs the title update on the thread that owns the panel's handle.
            Panel.Invoke(new MethodInvoker(() => UpdatePanelTextAndHeader(CCTVFrame.DisplayTitle, null))); 
        }

        private void Viewer_ViewerMapChanged(object sender, EventArgs e)
        {   
            // We'll be getting a bunch of these on startup, as devices are loaded, so this is to avoid
            // a barrage of updates all at the same time
            m_throttleUpdateTitleText.DebounceWithNagles(OnViewerMapChanged, 60000);
        }

        /// <summary>
        /// Runs later through the throttle, so the viewer may already have been cleared by
        /// OnPanelClosed.
        /// </summary>
        private void OnViewerMapChanged()
        {
            if (CCTVFrame == null)
                return;
            if (Panel != null)
            {
                // If the update happens after the panel has been destroyed, just skip it
                Panel.Invoke(new MethodInvoker(() =>
                {
                    // Checked again inside the delegate because CCTVFrame can become null between
                    // queuing and running.
                    if(CCTVFrame != null)
                        UpdatePanelTextAndHeader(CCTVFrame.DisplayTitle, null);
                }));
            }

            if (!m_bInitialised)
                return;
            UpdateDevicesFromViewer();
        }

        protected override void OnPanelClosing()
        {

            if (ControlBarsPinned == null)
                ControlBarsPinned = new List<bool>();
            ControlBarsPinned.Clear();

            // One flag per viewer in viewer order, which CreatePanel hands back on the next open.
            ControlBarsPinned.AddRange(CCTVFrame.Viewers.Select(c => c.IsControlBarPinned));
        
            // Captures the device list while the viewer is still open.
            m_integratedDevices = CCTVFrame.GetDeviceEndpoints().Select(c => new IntegratedDeviceWithAssociation(c, "", -1)).ToList();

            using (new WaitFormScope(TS.Translate("Closing Panel"), TS.Translate("Closing Video Viewer, please wait...")))
                (CCTVFrame as Form)?.Close();
        }

        protected override void OnPanelClosed()
        {
            base.OnPanelClosed();
            
            // Clearing CCTVFrame before DisposePanel and RaiseClosed makes any pending throttled
            // callback return early.
            CCTVFrame?.Dispose();
            CCTVFrame = null;

            DisposePanel();
            RaiseClosed();
        }
    }
}
