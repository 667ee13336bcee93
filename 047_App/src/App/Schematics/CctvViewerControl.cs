/*
 * Hosts one camera video viewer in a panel, with a flyout control bar for PTZ, audio, export and
 * settings, and a status label for the empty, loading and error states. ShowDevice checks the
 * dropped device, finds its plugin, checks licensing, shows a loading message, sets LoadingViewer
 * and hands LoadViewer to a debounced action. LoadViewer builds a viewer wrapper through the
 * integration viewer manager and stores it and its capabilities under viewerLock. It then applies
 * any queued playback and raises DeviceLoadCompleted. CloseViewer destroys the wrapper and clears
 * the device, and Capabilities reports an empty set while a load is in progress.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class CctvViewerControl : XtraUserControl,
        ICCTVViewerControl
    {
        private IntegratedDeviceEndpoint deviceData;
        private IPluginDescription plugin;
        private Type deviceConnectionType;
        /// <summary>
        /// Written only by LoadViewer, inside viewerLock; callers read it through Capabilities.
        /// </summary>
        private DeviceCapabilities loadedCapabilities;
        private bool isMainViewer;
        private bool isClosingViewer;
        private bool loadingViewer;
        private bool refreshPending;
        private VideoViewerWrapper viewerWrapper;
        private CctvViewerCollection linkedViewers;
        /// <summary>
        /// Queued playback request that LoadViewer applies once the wrapper exists, then resets to
        /// Stop.
        /// </summary>
        private PlaybackCommand playbackCommand;
        private bool isPlaybackEnabled;
        private bool isSnapshotEnabled;
        private bool isControlBarPinned;
        private PtzCommand ptzCommand;
        private IContainer components;
        private PanelControl m_cctvPanel;
        private SimpleButton btnAudio;
        private SimpleButton btnPTZ;
        private FlyoutPanel flyoutPanelPTZ;
        private FlyoutPanelControl flyoutControlPTZ;
        private FlyoutPanel flyoutPanelControlBar;
        private FlyoutPanelControl flyoutControlBar;
        private SeparatorControl separatorAudio;
        private SimpleButton btnZoom;
        private SeparatorControl separatorPTZ;
        private PanelControl pnlVolume;
        private SeparatorControl separatorControl3;
        private SimpleButton btnVolumeUp;
        private SimpleButton btnVolumeDown;
        private PanelControl pnlZoom;
        private SeparatorControl separatorControl2;
        private SimpleButton btnZoomIn;
        private SimpleButton btnZoomOut;
        private SimpleButton btnPTT;
        private SimpleButton btnSettings;
        private SeparatorControl separatorCameraName;
        private SimpleButton lblCameraName;
        private SeparatorControl separatorSettings;
        private BarDockControl topDock;
        private BarManager barManager;
        private BarDockControl bottomDock;
        private BarDockControl leftDock;
        private BarDockControl rightDock;
        private PopupMenu popupMenuAssociatedCommands;
        private SimpleButton btnExport;
        private SeparatorControl separatorExport;
        private SimpleButton btnPinControlBar;
        private SeparatorControl separatorControl1;
        private LabelControl lblDescriptorText;
        public PtzControlPanel viewerHost;
        private BarEditItem barItemFocus;
        private RepositoryItemZoomTrackBar zoomTrackBarFocus;
        private BarEditItem barItemBrarozo;
        private RepositoryItemZoomTrackBar zoomTrackBarBrarozo;
        private BarButtonItem barItemCloseStream;
        private PopupMenu popupMenuSettings;
        private SeparatorControl separatorControl4;
        private SimpleButton btnShowSurroundingCameras;
        private BarButtonItem btnAutoFocus;
        private BarButtonItem btnAutoBrarozo;
        private BarEditItem barItemStreamSelect;
        private RepositoryItemComboBox cboActiveStream;
        private PtzControl ptzControl;
        /// <summary>
        /// Returned by Capabilities before any load completes and while one is running, so callers
        /// never get null.
        /// </summary>
        private DeviceCapabilities emptyCapabilities = new DeviceCapabilities();
        /// <summary>
        /// Guards the swap of viewerWrapper, loadedCapabilities and LoadingViewer, and the
        /// read-and-reset of the queued playback pair in LoadViewer.
        /// </summary>
        private object viewerLock = new object();
        private ThrottledAction loadThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(0));
        /// <summary>
        /// MinValue means no playback time has been requested.
        /// </summary>
        private DateTimeOffset pendingPlaybackTime = DateTimeOffset.MinValue;
        /// <summary>
        /// Preset id from the association that opened the device; LoadViewer shows it as overlay
        /// text after a load.
        /// </summary>
        private string ptzPresetId = "";
        private bool isAutoPlayEnabled = true;
        private bool isAutoRefreshEnabled = true;
        private ThrottledAction refreshThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(50));

        /// <summary>
        /// Order matters: the designer controls must exist before tags and event hooks touch them.
        /// HookControlEvents walks only the children present at this point.
        /// </summary>
        public CctvViewerControl(CctvViewerCollection linkedViewers)
        {
            InitializeControls();

            LinkedViewerCollection = linkedViewers;
            ConfigureControlTags();

            HookControlEvents(Controls);

            ptzControl.Viewer = this;

            ShowEmptyState();
        }

        /// <summary>
        /// Raised from the finally block of LoadViewer, so it fires on success, on an early return
        /// and when an exception escapes. It carries the id captured when the load began, or
        /// Guid.Empty if there was no device.
        /// </summary>
        public event EventHandler<EventArgs<Guid>> DeviceLoadCompleted;

        private void RaiseDeviceLoadCompleted(Guid deviceId)
        {
            DeviceLoadCompleted?.Invoke(this, new EventArgs<Guid>(deviceId));
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntegratedDeviceEndpoint DeviceData
        {
            get => deviceData;
            set => deviceData = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type DeviceConnectionType
        {
            get => deviceConnectionType;
            set => deviceConnectionType = value;
        }

        /// <summary>
        /// IntPtr.Zero when no wrapper exists.
        /// </summary>
        public IntPtr ViewerHandle { get => viewerWrapper?.ViewerWindowHandle ?? IntPtr.Zero; }

        public DeviceCapabilities Capabilities { get => !LoadingViewer ? loadedCapabilities ?? emptyCapabilities : emptyCapabilities; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMainViewer
        {
            get => isMainViewer;
            set => isMainViewer = value;
        }

        /// <summary>
        /// True only while CloseViewer runs, so HasActiveViewer turns false as soon as teardown
        /// starts.
        /// </summary>
        private bool m_bIsClosingViewer
        {
            get => isClosingViewer;
            set => isClosingViewer = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LoadingViewer
        {
            get => loadingViewer;
            set => loadingViewer = value;
        }

        /// <summary>
        /// True during a load even before a wrapper exists, so ShowDevice ignores a repeat request
        /// for a device that is still loading.
        /// </summary>
        public bool HasActiveViewer => LoadingViewer ||
            (viewerWrapper != null &&
             !m_bIsClosingViewer);

        /// <summary>
        /// Write-only; setting it to true also closes any open popups.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RefreshOnShow
        {
            set
            {
                refreshPending = value;
                if (refreshPending)
                    HidePopups();
            }
        }

        public CctvViewerCollection LinkedViewerCollection
        {
            get => linkedViewers;
            set => linkedViewers = value;
        }

        public Control ViewerControl => viewerHost;

        /// <summary>
        /// Pinning also opens the control bar flyout; unpinning only changes the icon and tooltip
        /// and leaves the flyout as it is.
        /// </summary>
        public bool IsControlBarPinned
        {
            get => isControlBarPinned;
            set
            {
                isControlBarPinned = value;
                btnPinControlBar.ImageOptions.SvgImage = isControlBarPinned ? ImageResources.CCTV_Pin : ImageResources.CCTV_Unpin;
                btnPinControlBar.ToolTip = isControlBarPinned ? TS.Translate("Unpin Control Bar") : TS.Translate("Pin Control Bar");

                if (value)
                    flyoutPanelControlBar.ShowPopup(true);
            }
        }

        /// <summary>
        /// Stores on each control's Tag the command enum value it is associated with. Separators
        /// get the same value as the button they sit beside.
        /// </summary>
        private void ConfigureControlTags()
        {
            btnPTZ.Tag = PtzCommand.PanTilt;
            separatorPTZ.Tag = PtzCommand.PanTilt;
            btnZoom.Tag = PtzCommand.Zoom;
            btnZoomIn.Tag = PtzCommand.Zoom;
            btnZoomOut.Tag = PtzCommand.Presets;

            barItemFocus.Tag = PtzCommand.Absolute;
            barItemBrarozo.Tag = PtzCommand.AbsoluteFocus;

            btnAudio.Tag = AudioCommand.Volume;
            btnPTT.Tag = AudioCommand.Listen;
            separatorAudio.Tag = AudioCommand.Volume;

            btnVolumeUp.Tag = AudioCommand.Talk;
            btnVolumeDown.Tag = AudioCommand.Mute;

            btnExport.Tag = ExportCommand.ExportVideo;
            separatorExport.Tag = ExportCommand.ExportVideo;

            btnAutoFocus.Tag = PtzCommand.Tour;
            btnAutoBrarozo.Tag = PtzCommand.AddOrUpdatePreset;
        }

        /// <summary>
        /// Recursive, so every nested child forwards mouse enter/leave and drag events to this
        /// control's handlers. Hovering over a child, or dropping a camera on it, then behaves the
        /// same as on the control itself.
        /// </summary>
        private void HookControlEvents(Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                control.MouseEnter += ForwardChildMouseEnter;
                control.MouseLeave += ForwardChildMouseLeave;
                control.DragDrop += HandleDragDrop;
                control.DragOver += HandleDragOver;

                HookControlEvents(control.Controls);
            }
        }

        /// <summary>
        /// From a background thread the call is posted with BeginInvoke and returns before the
        /// label changes. A null or empty string hides the label, a null size delta means 0, and a
        /// null colour restores the default colour.
        /// </summary>
        public void SetStatusText(string instructionString, int? instructionFontSizeDelta = null, Color? instructionColor = null)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => SetStatusText(instructionString, instructionFontSizeDelta, instructionColor)));
                return;
            }

            lblDescriptorText.Text = instructionString;
            lblDescriptorText.Appearance.FontSizeDelta = instructionFontSizeDelta ?? 0;
            if (instructionColor != null)
                lblDescriptorText.ForeColor = instructionColor.Value;
            else
                lblDescriptorText.ResetForeColor();
            // Keeps the label above the viewer host, which shares the same area.
            lblDescriptorText.BringToFront();
            lblDescriptorText.Visible = !string.IsNullOrEmpty(instructionString);
        }

        public void ShowEmptyState()
        {
            SetStatusText(TS.Translate("[Empty]\r\nDrop Camera to View"), -5, Color.Gray);
        }

        public bool IsValid() => !IsDisposed && HasActiveViewer;

        /// <summary>
        /// Fallback used when the wrapper supplies no capabilities. It returns null when the plugin
        /// is not a video integration, which sends LoadViewer to the connection-type defaults.
        /// </summary>
        private DeviceCapabilities BuildDeviceCapabilities()
        {
            var videoIntegration = plugin as IVideoIntegration;
            if (videoIntegration == null)
                return null;

            var capabilities = DeviceCapabilities.GetDefaultDeviceCapabilities(DeviceConnectionType);
            var deviceType = IntegrationHelper.ConvertDeviceType(DeviceData.DeviceType, IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceType.Camera);

            capabilities.SupportedAudioCommands = videoIntegration.GetSupportedAudioCommands(deviceType);
            capabilities.SupportedExportCommands = videoIntegration.GetSupportedExportCommands(deviceType);
            capabilities.SupportedPlaybackCommands = videoIntegration.GetSupportedPlaybackCommands(deviceType);
            capabilities.SupportedPtzCommands = videoIntegration.GetSupportedPtzCommands(deviceType);

            // If tours are supported but none were supplied, sixteen are generated: ids "1" to
            // "16", named "Tour 1" to "Tour 16".
            if (capabilities.SupportedPtzCommands.HasFlag(PtzCommand.Tour) && capabilities.AvailableTours.Count == 0)
            {
                for (int tourNumber = 1; tourNumber <= 16; tourNumber++)
                    capabilities.AvailableTours.Add(new PtzPresetDetails(tourNumber.ToString(), string.Format("Tour {0}", tourNumber)));
            }

            return capabilities;
        }

        /// <summary>
        /// Returns true when the same device is already active or loading, when the load was
        /// queued, or when the licence check fails (the message is left in the status label).
        /// Returns false when the device is not an endpoint or its plugin is missing.
        /// </summary>
        public bool ShowDevice(IntegratedDeviceWithAssociation deviceToOpen)
        {
            var newDeviceId = deviceToOpen.Device.ID;

            if (newDeviceId == DeviceData?.ID && HasActiveViewer)
                return true;

            // The old state is reset before DeviceData is replaced.
            ResetOnUiThread();

            DeviceData = deviceToOpen.Device as IntegratedDeviceEndpoint;
            if (DeviceData == null)
                return false;

            ptzPresetId = deviceToOpen.PtzPresetId;

            plugin = IntegrationManager.Instance.PluginsManager.GetInterface(DeviceData.PluginGuid);
            if (plugin == null)
            {
                SetStatusText(TS.TranslateFS("Unable to show {0}: Plugin not installed on this machine", DeviceData.Name));
                Log.Write(LogLevel.WARNING, "Unable to create viewer for device {0}. Could not locate plugin on this machine.", DeviceData.Name);
                return false;
            }

            if (!CheckLicensing())
                return true;

            SetStatusText(TS.TranslateFS("Loading Video Stream For {0}", DeviceData.Name));

            // Posted, so the name refresh runs after this method returns on the UI thread.
            BeginInvoke(new MethodInvoker(RefreshDeviceName));

            DeviceConnectionType = plugin.RetrieveDeviceConnectionType(IntegrationHelper.ConvertDeviceInfo(DeviceData));

            BuildDeviceMenu();

            // Set before the load is queued so that, until LoadViewer clears it, Capabilities
            // stays empty and HasActiveViewer stays true.
            LoadingViewer = true;

            loadThrottle.Debounce(LoadViewer, true);

            return true;
        }

        /// <summary>
        /// On failure, writes the reason to the status label and the log.
        /// </summary>
        bool CheckLicensing()
        {
            if (IXLAVO.Integriti.Integration.Client.Util.CheckIntegrationLicensing(plugin, true))
                return true;

            SetStatusText(TS.TranslateFS("Unable to show {0}\r\nMissing Required License/s", DeviceData.Name));
            Log.Write(LogLevel.ERROR, "Unable to show {0}\r\nMissing Required License/s", DeviceData.Name);
            return false;
        }

        private void LoadViewer()
        {
            // Captured before the try block so that the completion event reports the device this
            // load started with.
            var deviceIdBeingLoad = DeviceData?.ID ?? Guid.Empty;

            try
            {
                if (DeviceData == null)
                    return;

                // Any previous wrapper is removed before a new one is created in the same host.
                DestroyViewerWrapper();

                var newViewerWrapper = IntegrationManager.Instance.ViewerManager.CreateDeviceViewer(
                    DeviceData,
                    viewerHost,
                    new ViewerNotification(this),
                    plugin);

                // The wrapper's own capabilities are used first, then the ones built from the
                // plugin, then the defaults for the connection type.
                var deviceInfoFromPlugin = newViewerWrapper?.GetDeviceCapabilities() ?? BuildDeviceCapabilities() ?? DeviceCapabilities.GetDefaultDeviceCapabilities(DeviceConnectionType);

                lock (viewerLock)
                {
                    viewerWrapper = newViewerWrapper;

                    loadedCapabilities = deviceInfoFromPlugin;

                    LoadingViewer = false;
                }

                // A null wrapper means creation failed; the loading message is then left visible
                // and no controls are updated.
                if (viewerWrapper == null || Disposing)
                    return;

                SetStatusText(null);

                UpdateOverlayBounds();

                OnMouseEnter();

                UpdateVisibility();
                RefreshStreamingProfiles();
                LoadCustomViewerCommands();

                lock (viewerLock)
                {
                    // A requested time takes priority over a plain command. With no time, any
                    // command other than Stop is started live. Both fields are then reset, so a
                    // queued request is applied once only.
                    if (pendingPlaybackTime != DateTimeOffset.MinValue)
                        StartPlayback(playbackCommand, 0, pendingPlaybackTime);
                    else if (playbackCommand != PlaybackCommand.Stop)
                        StartPlayback(playbackCommand, 0, null);

                    playbackCommand = PlaybackCommand.Stop;
                    pendingPlaybackTime = DateTimeOffset.MinValue;
                }

                if (!string.IsNullOrEmpty(ptzPresetId))
                    ShowOverlayText(ptzPresetId);

                BeginInvoke(new MethodInvoker(ReleaseViewer));
            }
            finally
            {
                RaiseDeviceLoadCompleted(deviceIdBeingLoad);
            }
        }

        /// <summary>
        /// With removeFromCollection set to false, the UI reset and the collection's capability
        /// update are skipped, and only the wrapper and the device are cleared.
        /// </summary>
        public void CloseViewer(bool removeFromCollection = true)
        {
            m_bIsClosingViewer = true;

            DestroyViewerWrapper();

            LoadingViewer = false;

            DeviceData = null;

            if (removeFromCollection)
            {
                ResetOnUiThread();
                LinkedViewerCollection?.UpdateCapabilities();
            }

            m_bIsClosingViewer = false;
        }
    }
}
