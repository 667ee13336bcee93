/*
 * A dialog that lets the user pick a video source, watch its live feed and freeze one frame, which
 * is then exposed through the Image property. A source is a local capture device, a streaming
 * profile of the local viewer, or a CCTV device endpoint chosen through an entity picker. The
 * camera combo box drives the flow: a new selection stops every feed, starts the feed that matches
 * the runtime type of the selected item, derives a DeviceCapabilities value and then refreshes the
 * UI. SetUIControlVisibles is the single place that decides which viewer and which buttons show,
 * based on Image, the selection and those capabilities. Save writes the chosen source's identifier
 * to the current user's registry so the next Load preselects it, then closes the dialog with OK.
 */
using DevExpress.Data.Camera;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Camera;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Client;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public class CaptureImageForm : XtraForm
    {
        /// <summary>
        /// Backing field for Image; null means no frame is held yet, which SetUIControlVisibles
        /// treats as live mode.
        /// </summary>
        private Image capturedImage;
        private DevExpress.XtraEditors.PictureEdit pictureEdit1;
        private DevExpress.XtraEditors.Camera.CameraControl cameraControl1;
        private LocalCameraViewer streamingCameraControl1;
        private CctvViewerControl recordedVideoPlayerControl1;
        /// <summary>
        /// Capabilities of the selected source, set only by SetDeviceAttributes; while null,
        /// Capture, zoom and auto-focus stay hidden or disabled.
        /// </summary>
        private DeviceCapabilities _selectedDeviceCapabilities;
        /// <summary>
        /// Built in Load before PopulateUserControls runs; AddNewCameraToList passes it to the
        /// picker as the only category.
        /// </summary>
        private FindEntityForm.EntityCategory cboCameraFilter;
        /// <summary>
        /// Registry value name under the app key that holds the last saved source identifier.
        /// </summary>
        private string LatestCaptureDevice = "LatestCaptureDevice";

        public Image Image
        {
            get { return capturedImage; } private set { capturedImage = value; }
        }

        /// <summary>
        /// Current selected device from the combo box
        /// </summary>
        private object SelectedDevice => (cboCameraSelect.SelectedItem as DevExpress.XtraEditors.Controls.ImageComboBoxItem)?.Value;

        /// <summary>
        /// All four viewers are docked to fill the same panel, so visibility alone decides which
        /// one the user sees.
        /// </summary>
        public CaptureImageForm()
        {
            //Init the UI
            InitializeComponent();
            this.pictureEdit1 = new DevExpress.XtraEditors.PictureEdit();
            this.pnlCameraImage.Controls.Add(this.pictureEdit1);
            this.pictureEdit1.Properties.ShowMenu = false;
            this.pictureEdit1.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.pictureEdit1.Dock = DockStyle.Fill;
            // Stays hidden until a captured frame is shown in it.
            this.pictureEdit1.Visible = false;

            this.cameraControl1 = new DevExpress.XtraEditors.Camera.CameraControl();
            this.pnlCameraImage.Controls.Add(this.cameraControl1);
            this.cameraControl1.Dock = DockStyle.Fill;

            this.streamingCameraControl1 = new LocalCameraViewer();
            this.pnlCameraImage.Controls.Add(this.streamingCameraControl1);
            this.streamingCameraControl1.Dock = DockStyle.Fill;

            this.recordedVideoPlayerControl1 = new CctvViewerControl(null);
            this.recordedVideoPlayerControl1.RefreshOnShow = true;
            this.pnlCameraImage.Controls.Add(this.recordedVideoPlayerControl1);
            this.recordedVideoPlayerControl1.Dock = DockStyle.Fill;
            // Lets capabilities be re-read once the recorded viewer finishes loading a device,
            // which may happen after StartLiveStream has returned.
            this.recordedVideoPlayerControl1.DeviceLoadCompleted += cboCameraFilter_OnDeviceAdded;

            // With Image null and nothing selected, this hides every viewer and disables Capture,
            // leaving only the combo box usable.
            SetUIControlVisibles();
        }

        private void frmCaptureImageFromCamera_Load(object sender, EventArgs e)
        {
            // Skips plugin and camera enumeration inside the designer.
            if (DesignMode)
            {
                return;
            }

            using (new WaitFormScope(this, TS.Translate("Loading Cameras"),TS.Translate("Loading Available Cameras, Please Wait...")))
            {
                // Keeps the IDs of plugins that are not video integrations, plus video
                // integrations that report ExportSnapshotVideo for cameras; a video plugin without
                // snapshot export is dropped, so its cameras never reach the picker.
                var allPlugins = IntegrationManager.Instance.PluginsManager.GetPlugins().Where(x => !(x is IVideoIntegration videoIntegration) || videoIntegration.GetSupportedExportCommands(InterfaceTypes.DeviceType.Camera).HasFlag(InterfaceTypes.ExportCommand.ExportSnapshotVideo)).Select(x=>x.PluginId).ToList();
  
                // The picker lists only endpoints that support video streaming and belong to one
                // of the plugins kept above.
                cboCameraFilter = new FindEntityForm.EntityCategory(TS.Translate("Cameras"),
                    ImageResources.DBEdit_IntegratedDevice_CCTVCamera,
                    typeof(IntegratedDeviceEndpoint),
                    Filter.And(
                        Filter.Equal("VideoStreamingSupported", true),
                        Filter.AnyOf("PluginGuid", allPlugins)
                    ),
                    null);

                // Started before PopulateUserControls, which reads this viewer's streaming
                // profiles.
                streamingCameraControl1.StartViewer();

                PopulateUserControls();
            }
        }

        private void PopulateUserControls()
        {
            // Batches the item changes; EndUpdate at the end of the method closes the batch.
            cboCameraSelect.Properties.BeginUpdate();
            cboCameraSelect.Properties.Items.Clear();

            var selectedCamera = 0;

            // lastDevice is null when the registry value is missing or is not a string.
            string lastDevice = RegistryHelper.TryGetValue(Registry.CurrentUser, RegistryKeys.AppRegistryKey, LatestCaptureDevice, out object registryValue) ? registryValue as string : null;

            // Add the camera details
            foreach (CameraDeviceInfo camera in CameraControl.GetDevices())
            {
                int addedIndex = cboCameraSelect.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(camera.Name, camera, 0));

                // Matches on MonikerString, the same value btnSave_Click stores for a local
                // device.
                if (lastDevice != null && lastDevice.Equals(camera.MonikerString))
                {
                    selectedCamera = addedIndex;
                }
            }

            // Add in the Streaming camera details
            foreach (StreamingProfileDetails streamingProfile in streamingCameraControl1.GetCapabilities()?.StreamingProfiles ?? new List<StreamingProfileDetails>())
            {
                // A null capabilities object falls back to an empty list, so no profiles are
                // added.
                int addedIndex =  cboCameraSelect.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(streamingProfile.Name, streamingProfile, 0));

                // Matches on the profile ID, the same value btnSave_Click stores for a streaming
                // profile.
                if (lastDevice != null && lastDevice.Equals(streamingProfile.ID))
                {
                    selectedCamera = addedIndex;
                }
            }

            // The placeholder always goes after the local devices and profiles; choosing it opens
            // the CCTV picker.
            cboCameraSelect.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(TS.Translate("Select CCTV Camera..."), new SelectCameraPlaceholder(), 1));

            // A saved value that parses as a Guid came from a CCTV device, whose ID btnSave_Click
            // stores as a string.
            if( Guid.TryParse(lastDevice, out Guid lastDeviceID) )
            {
                IntegratedDeviceEndpoint idevice = ClientContext.ClientSession.DataServices.GetObjectById<IntegratedDeviceEndpoint>(lastDeviceID);

                if (idevice != null)
                {
                    // Inserting at the top shifts every earlier index down by one, so the
                    // selection is reset to the new top item.
                    cboCameraSelect.Properties.Items.Insert(0, new DevExpress.XtraEditors.Controls.ImageComboBoxItem(idevice.Name, idevice, 1));
                    selectedCamera = 0;
                }
            }


            // Example: with no local devices, no profiles and no saved CCTV device, only the
            // placeholder exists (Count 1), so nothing is selected and the picker does not open at
            // load. With one webcam, Count is 2 and index 0 starts that webcam.
            if (cboCameraSelect.Properties.Items.Count > 1)
            {
                cboCameraSelect.SelectedIndex = selectedCamera;
            }

            cboCameraSelect.Properties.EndUpdate();
        }

        private void SetUIControlVisibles()
        {
            // Marshals to the UI thread, since this also runs from the recorded viewer's
            // load-completed event.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(SetUIControlVisibles));
                return;
            }

            pictureEdit1.Visible = (Image != null);

            // Try Again and Save appear only while a frame is held; Capture appears only while
            // none is.
            layoutItemTryAgain.Visibility = layoutItemSave.Visibility = Image != null ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            layoutItemCapture.Visibility = Image == null ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // HasFlag with the combined value needs both ZoomTele and ZoomWide; a local capture
            // device never qualifies, because its synthesized capabilities list no PTZ commands.
            layoutItemZoomIn.Visibility = layoutItemZoomOut.Visibility = Image == null && _selectedDeviceCapabilities != null && _selectedDeviceCapabilities.SupportsPhysicalPtz && _selectedDeviceCapabilities.SupportedPtzCommands.HasFlag(InterfaceTypes.PtzCommand.ZoomTele | InterfaceTypes.PtzCommand.ZoomWide) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // Unlike zoom, auto-focus does not check SupportsPhysicalPtz, only the focus flag.
            layoutItemAutoFocus.Visibility = Image == null && _selectedDeviceCapabilities != null && _selectedDeviceCapabilities.SupportedPtzCommands.HasFlag(InterfaceTypes.PtzCommand.PhysicalFocusAbsolute) ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // Local capture devices pass this check through the ExportSnapshotVideo flag set in
            // SetDeviceAttributes.
            btnCapture.Enabled = Image == null && _selectedDeviceCapabilities != null && _selectedDeviceCapabilities.SupportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportSnapshotVideo);

            // At most one of these three can be visible, the one matching the selected item's
            // type.
            cameraControl1.Visible = Image == null && SelectedDevice is CameraDeviceInfo;
            streamingCameraControl1.Visible = Image == null && SelectedDevice is StreamingProfileDetails;
            recordedVideoPlayerControl1.Visible = Image == null && SelectedDevice is IntegratedDevice;

            // If a image already exists, we no longer need to let the user change input
            cboCameraSelect.Enabled = Image == null;
        }

        private void cboCameraSelect_SelectedIndexChanged(object sender, EventArgs e)
        {

            // If not a valid camera selection, then reset the combo box and start up the add camera wizard
            if (SelectedDevice is SelectCameraPlaceholder)
            {
                // Returns without touching the streams; AddNewCameraToList changes the selection
                // again, and that change comes back through this handler.
                AddNewCameraToList();
                return;
            }


            // Stops all three viewers first so only the newly selected feed runs.
            StopVideoPlayer();

            // Connect to the selected camera
            StartLiveStream();

            // Runs after StartLiveStream; for a CCTV device, cboCameraFilter_OnDeviceAdded reads
            // the capabilities again once the device finishes loading.
            SetDeviceAttributes();

            SetUIControlVisibles();
        }

        /// <summary>
        /// When the selection matches none of the three types, the previous capabilities are kept.
        /// </summary>
        void SetDeviceAttributes()
        {
            //Set the device attributes
            if(SelectedDevice is IntegratedDevice)
            {
                _selectedDeviceCapabilities = recordedVideoPlayerControl1.Capabilities;
            }
            else if (SelectedDevice is StreamingProfileDetails)
            {
                _selectedDeviceCapabilities = streamingCameraControl1.GetCapabilities();
            }
            else if (SelectedDevice is CameraDeviceInfo)
            {
                // Local devices have no capabilities object of their own, so one is built with
                // snapshot export only, which enables Capture but no PTZ buttons.
                _selectedDeviceCapabilities = new DeviceCapabilities()
                {
                    SupportedExportCommands = InterfaceTypes.ExportCommand.ExportSnapshotVideo,
                    SupportedPlaybackCommands = InterfaceTypes.PlaybackCommand.PausePlayback
                };
            }
        }

        /// <summary>
        /// Prompts the user to pick a CCTV camera and adds it to the top of the camera list.
        /// If nothing is picked, the previous selection is restored.
        /// </summary>
        private void AddNewCameraToList()
        {
            // Shows the picker limited to the camera category built in Load.
            IntegratedDeviceEndpoint endPoint = FindEntityForm.SelectObject<IntegratedDeviceEndpoint>(new List<FindEntityForm.EntityCategory>() { cboCameraFilter }, FindEntityForm.CategoryLoadMode.Exclusive, (ControllerBase)null, 0);
            if (endPoint == null)
            {
                // On cancel, restores the previous value so the placeholder does not stay
                // selected.
                cboCameraSelect.EditValue = cboCameraSelect.OldEditValue;
                return;
            }


            // The new device goes to the top and becomes the selection; it is written to the
            // registry only if the user saves.
            cboCameraSelect.Properties.Items.Insert(0, new DevExpress.XtraEditors.Controls.ImageComboBoxItem(endPoint.Name, endPoint, 1));
            cboCameraSelect.SelectedIndex = 0;
        }

        private void cboCameraFilter_OnDeviceAdded(object sender, EventArgs<Guid> e)
        {
            // Ignores completions for any device other than the one currently selected, such as a
            // load that finishes after the user has moved on.
            IntegratedDevice device = SelectedDevice as IntegratedDevice;
            if( device == null || device.ID != e.Data )
            {
                return;
            }

            SetDeviceAttributes();

            SetUIControlVisibles();

            // If the loaded device cannot export snapshots, its viewer is closed and the user is
            // warned.
            if (_selectedDeviceCapabilities == null || !_selectedDeviceCapabilities.SupportedExportCommands.HasFlag(InterfaceTypes.ExportCommand.ExportSnapshotVideo))
            {
                recordedVideoPlayerControl1.CloseViewer(true);
                // BeginInvoke shows the message after this event handler has returned, not inside
                // it.
                BeginInvoke(new MethodInvoker(ShowNotSupportedMsg));
            }
        }

        private void ShowNotSupportedMsg()
        {
            XtraMessageBox.Show(this, TS.Translate("Selected Camera not supported"), TS.Translate("Not Supported"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Connect to the selected camera from the combo box 
        /// </summary>
        private void StartLiveStream()
        {
            // Nothing is selected, so there is no feed to start.
            if (SelectedDevice == null)
            {
                return;
            }

            using (new WaitFormScope(TS.Translate("Loading Camera"), TS.Translate("Loading live stream, please wait...")))
            {
                try
                {
                    switch (SelectedDevice)
                    {
                        case CameraDeviceInfo cameraDevice:
                            // Made visible at once; SetUIControlVisibles recomputes visibility
                            // afterwards anyway.
                            cameraControl1.Visible = true;

                            cameraControl1.Start(CameraControl.GetDevice(cameraDevice));
                            if (cameraControl1.Device != null)
                            {
                                // Snapshots then use the largest resolution the device reports.
                                cameraControl1.Device.Resolution = cameraControl1.Device.GetMaxResolution();
                            }
                            break;

                        case StreamingProfileDetails streamingProfileDetails:
                            streamingCameraControl1.Visible = true;

                            streamingCameraControl1.ApplyStreamingProfile(streamingProfileDetails.ID);

                            break;

                        case IntegratedDevice integratedDevice:
                            recordedVideoPlayerControl1.Visible = true;

                            recordedVideoPlayerControl1.ShowDevice(new IntegratedDeviceWithAssociation(integratedDevice, "", -1L));

                            recordedVideoPlayerControl1.StartPlayback(InterfaceTypes.PlaybackCommand.PausePlayback, 0d, null);
                            break;

                    }

                }
                catch (Exception ex)
                {
                    // Failures are logged and shown to the user, and the form stays open so
                    // another source can be chosen.
                    Log.WriteException(LogLevel.ERROR, ex, "Unable to start live stream");
                    XtraMessageBox.Show(TS.Translate(ex.Message), TS.Translate("Unable to Start Live Stream"));
                }
            }
        }

        /// <summary>
        /// Capture the current image currently displayed
        /// </summary>
        private void btnCapture_Click(object sender, EventArgs e)
        {

            // If a capture call throws, Image keeps its old value, which is null because Capture
            // is enabled only while no frame is held.
            try
            {
                using (new WaitFormScope(TS.Translate("Taking Photo"), TS.Translate("Please Wait...")))
                {
                    switch (SelectedDevice)
                    {
                        case CameraDeviceInfo cameraDevice:
                            Image = cameraControl1.TakeSnapshot();
                            break;

                        case StreamingProfileDetails streamingProfileDetails:
                            Image = streamingCameraControl1.CaptureFrame();
                            break;

                        case IntegratedDevice integratedDevice:
                            Image = recordedVideoPlayerControl1.CaptureCurrentFrame();
                            break;

                    }

                }
            } catch ( Exception ex )
            {
                Log.WriteException(LogLevel.ERROR, ex, "Unable to Capture Photo");
                XtraMessageBox.Show(TS.Translate(ex.Message), TS.Translate("Unable to Capture Photo"));
            }

            // With no frame, the live feed keeps running and the UI stays as it was.
            if (Image == null)
            {
                return;
            }


            // Once a frame is held, every feed is stopped and the still frame replaces the live
            // view.
            StopVideoPlayer();


            pictureEdit1.Image = Image;

            SetUIControlVisibles();
        }

        /// <summary>
        /// Close this form, and Dialog result OK
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Stays empty for the placeholder or no selection, in which case the registry is left
            // unchanged.
            string deviceId = "";

            switch (SelectedDevice)
            {
                case CameraDeviceInfo cameraDevice:
                    deviceId = cameraDevice.MonikerString;
                    break;

                case StreamingProfileDetails streamingProfileDetails:
                    deviceId = streamingProfileDetails.ID;
                    break;

                case IntegratedDevice integratedDevice:
                    deviceId = integratedDevice.ID.ToString();
                    break;

            }

            if (!string.IsNullOrEmpty(deviceId))
            {
                RegistryHelper.SetValue(Registry.CurrentUser, RegistryKeys.AppRegistryKey, LatestCaptureDevice, deviceId);
            }

            // Setting DialogResult to OK before closing is what lets the caller tell Save apart
            // from a plain close.
            DialogResult = DialogResult.OK;

            Close();
        }

        /// <summary>
        /// Trigger the auto focus
        /// This may not work on all cameras
        /// </summary>
        private void btnAutoFocus_Click(object sender, EventArgs e)
        {
            // Local capture devices have no case here, so the button does nothing for them.
            switch (SelectedDevice)
            {
                case StreamingProfileDetails streamingProfileDetails:
                    streamingCameraControl1.SendPtz(InterfaceTypes.PtzCommand.PhysicalFocusAbsolute, true);
                    break;

                case IntegratedDevice integratedDevice:
                    recordedVideoPlayerControl1.SendPtzCommand3(InterfaceTypes.PtzCommand.PhysicalFocusAbsolute, true);
                    break;

            }

        }

        /// <summary>
        /// Pressing starts the zoom (true) and MouseUp sends the same command with false, so
        /// zooming lasts only while the button is held.
        /// </summary>
        private void btnZoomIn_MouseDown(object sender, MouseEventArgs e)
        {
            switch (SelectedDevice)
            {
                case StreamingProfileDetails streamingProfileDetails:
                    streamingCameraControl1.SendPtz(InterfaceTypes.PtzCommand.ZoomTele, true);
                    break;

                case IntegratedDevice integratedDevice:
                    recordedVideoPlayerControl1.SendPtzCommand3(InterfaceTypes.PtzCommand.ZoomTele, true);
                    break;

            }
        }

        /// <summary>
        /// Stops the zoom that btnZoomIn_MouseDown started.
        /// </summary>
        private void btnZoomIn_MouseUp(object sender, MouseEventArgs e)
        {
            switch (SelectedDevice)
            {
                case StreamingProfileDetails streamingProfileDetails:
                    streamingCameraControl1.SendPtz(InterfaceTypes.PtzCommand.ZoomTele, false);
                    break;

                case IntegratedDevice integratedDevice:
                    recordedVideoPlayerControl1.SendPtzCommand3(InterfaceTypes.PtzCommand.ZoomTele, false);
                    break;

            }
        }

        /// <summary>
        /// Same press-and-hold pattern as zoom in, using ZoomWide.
        /// </summary>
        private void btnZoomOut_MouseDown(object sender, MouseEventArgs e)
        {
            switch (SelectedDevice)
            {
                case StreamingProfileDetails streamingProfileDetails:
                    streamingCameraControl1.SendPtz(InterfaceTypes.PtzCommand.ZoomWide, true);
                    break;

                case IntegratedDevice integratedDevice:
                    recordedVideoPlayerControl1.SendPtzCommand3(InterfaceTypes.PtzCommand.ZoomWide, true);
                    break;

            }
        }

        /// <summary>
        /// Stops the zoom that btnZoomOut_MouseDown started.
        /// </summary>
        private void btnZoomOut_MouseUp(object sender, MouseEventArgs e)
        {
            switch (SelectedDevice)
            {
                case StreamingProfileDetails streamingProfileDetails:
                    streamingCameraControl1.SendPtz(InterfaceTypes.PtzCommand.ZoomWide, false);
                    break;

                case IntegratedDevice integratedDevice:
                    recordedVideoPlayerControl1.SendPtzCommand3(InterfaceTypes.PtzCommand.ZoomWide, false);
                    break;

            }
        }

        /// <summary>
        /// Reset the UI, so we can select a new camera and retake a photo
        /// </summary>
        private void btnRetry_Click(object sender, EventArgs e)
        {
            // Clearing Image before the refresh re-enables the combo box and the viewers;
            // StartLiveStream then restarts the same selected source.
            Image = null;
            SetUIControlVisibles();
            StartLiveStream();
        }

        private void frmCaptureImageFromCamera_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops every feed, then disposes the streaming viewer explicitly.
            StopVideoPlayer();

            streamingCameraControl1.Dispose();
        }

        /// <summary>
        /// Stop the current camera streams
        /// </summary>
        private void StopVideoPlayer()
        {
            // All three are stopped no matter which source is active, so callers need not know
            // which feed is running.
            cameraControl1.Stop();
            streamingCameraControl1.ClearStreamingProfile();
            recordedVideoPlayerControl1.CloseViewer(true);
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components, such as the SVG image collection.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboCameraSelect;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCamera;
        private DevExpress.XtraEditors.SimpleButton btnCapture;
        private DevExpress.XtraEditors.PanelControl pnlCameraImage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemCapture;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton btnAutoFocus;
        private DevExpress.XtraEditors.SimpleButton btnZoomIn;
        private DevExpress.XtraEditors.SimpleButton btnZoomOut;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemZoomOut;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemZoomIn;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemAutoFocus;
        private DevExpress.XtraEditors.SimpleButton btnTryAgain;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemTryAgain;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemSave;
        private DevExpress.Utils.SvgImageCollection svgImageCollection1;

        /// <summary>
        /// Lays out the combo box on top, the shared viewer panel in the middle, and a bottom row
        /// with zoom out, zoom in, auto-focus, a spacer, try again, capture and save.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnTryAgain = new DevExpress.XtraEditors.SimpleButton();
            this.btnAutoFocus = new DevExpress.XtraEditors.SimpleButton();
            this.btnZoomIn = new DevExpress.XtraEditors.SimpleButton();
            this.btnZoomOut = new DevExpress.XtraEditors.SimpleButton();
            this.pnlCameraImage = new DevExpress.XtraEditors.PanelControl();
            this.btnCapture = new DevExpress.XtraEditors.SimpleButton();
            this.svgImageCollection1 = new DevExpress.Utils.SvgImageCollection(this.components);
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemCapture = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemZoomOut = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemZoomIn = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemAutoFocus = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemTryAgain = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemSave = new DevExpress.XtraLayout.LayoutControlItem();
            this.cboCameraSelect = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.layoutItemCamera = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlCameraImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCapture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemZoomOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemZoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAutoFocus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTryAgain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSave)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboCameraSelect.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCamera)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.btnSave);
            this.layoutControl1.Controls.Add(this.btnTryAgain);
            this.layoutControl1.Controls.Add(this.btnAutoFocus);
            this.layoutControl1.Controls.Add(this.btnZoomIn);
            this.layoutControl1.Controls.Add(this.btnZoomOut);
            this.layoutControl1.Controls.Add(this.pnlCameraImage);
            this.layoutControl1.Controls.Add(this.btnCapture);
            this.layoutControl1.Controls.Add(this.cboCameraSelect);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1591, 495, 1625, 1000);
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(588, 424);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // btnSave
            // 
            this.btnSave.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnSave.ImageOptions.SvgImage = ImageResources.Icon_Save;
            this.btnSave.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnSave.Location = new System.Drawing.Point(499, 364);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(81, 52);
            this.btnSave.StyleController = this.layoutControl1;
            this.btnSave.TabIndex = 14;
            this.btnSave.Text = TS.Translate("Save");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnTryAgain
            // 
            this.btnTryAgain.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnTryAgain.ImageOptions.SvgImage = ImageResources.Icon_Retry;
            this.btnTryAgain.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnTryAgain.Location = new System.Drawing.Point(333, 364);
            this.btnTryAgain.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnTryAgain.Name = "btnTryAgain";
            this.btnTryAgain.Size = new System.Drawing.Size(81, 52);
            this.btnTryAgain.StyleController = this.layoutControl1;
            this.btnTryAgain.TabIndex = 13;
            this.btnTryAgain.Text = TS.Translate("Try Again");
            this.btnTryAgain.ToolTip = "Try Again";
            this.btnTryAgain.Click += new System.EventHandler(this.btnRetry_Click);
            // 
            // btnAutoFocus
            // 
            this.btnAutoFocus.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnAutoFocus.ImageOptions.SvgImage = ImageResources.Icon_AutoFocus;
            this.btnAutoFocus.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnAutoFocus.Location = new System.Drawing.Point(174, 364);
            this.btnAutoFocus.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnAutoFocus.Name = "btnAutoFocus";
            this.btnAutoFocus.Size = new System.Drawing.Size(81, 52);
            this.btnAutoFocus.StyleController = this.layoutControl1;
            this.btnAutoFocus.TabIndex = 12;
            this.btnAutoFocus.Text = TS.Translate("Auto-Focus");
            this.btnAutoFocus.ToolTip = "Auto-Focus";
            this.btnAutoFocus.Click += new System.EventHandler(this.btnAutoFocus_Click);
            // 
            // btnZoomIn
            // 
            this.btnZoomIn.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnZoomIn.ImageOptions.SvgImage = ImageResources.CCTV_PTZ_ZoomIn;
            this.btnZoomIn.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnZoomIn.Location = new System.Drawing.Point(91, 364);
            this.btnZoomIn.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnZoomIn.Name = "btnZoomIn";
            this.btnZoomIn.Size = new System.Drawing.Size(81, 52);
            this.btnZoomIn.StyleController = this.layoutControl1;
            this.btnZoomIn.TabIndex = 11;
            this.btnZoomIn.Text = TS.Translate("Zoom In");
            this.btnZoomIn.ToolTip = "Zoom In";
            this.btnZoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnZoomIn_MouseDown);
            this.btnZoomIn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnZoomIn_MouseUp);
            // 
            // btnZoomOut
            // 
            this.btnZoomOut.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnZoomOut.ImageOptions.SvgImage = ImageResources.CCTV_PTZ_ZoomOut;
            this.btnZoomOut.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnZoomOut.Location = new System.Drawing.Point(8, 364);
            this.btnZoomOut.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btnZoomOut.Name = "btnZoomOut";
            this.btnZoomOut.Size = new System.Drawing.Size(81, 52);
            this.btnZoomOut.StyleController = this.layoutControl1;
            this.btnZoomOut.TabIndex = 10;
            this.btnZoomOut.Text = TS.Translate("Zoom Out");
            this.btnZoomOut.ToolTip = "Zoom Out";
            this.btnZoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnZoomOut_MouseDown);
            this.btnZoomOut.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnZoomOut_MouseUp);
            // 
            // pnlCameraImage
            // 
            this.pnlCameraImage.Location = new System.Drawing.Point(8, 30);
            this.pnlCameraImage.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.pnlCameraImage.Name = "pnlCameraImage";
            this.pnlCameraImage.Size = new System.Drawing.Size(572, 332);
            this.pnlCameraImage.TabIndex = 9;
            // 
            // btnCapture
            // 
            this.btnCapture.ImageOptions.ImageIndex = 1;
            this.btnCapture.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.TopCenter;
            this.btnCapture.ImageOptions.SvgImage = ImageResources.Icon_Camera;
            this.btnCapture.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnCapture.Location = new System.Drawing.Point(416, 364);
            this.btnCapture.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new System.Drawing.Size(81, 52);
            this.btnCapture.StyleController = this.layoutControl1;
            this.btnCapture.TabIndex = 7;
            this.btnCapture.Text = TS.Translate("Capture");
            this.btnCapture.ToolTip = "Capture";
            this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
            // 
            // svgImageCollection1
            // 
            this.svgImageCollection1.Add("Icon_Camera", "Icon_Camera", typeof(ImageResources));
            this.svgImageCollection1.Add("DBEdit_IntegratedDevice_CCTVCamera", "DBEdit_IntegratedDevice_CCTVCamera", typeof(ImageResources));
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemCamera,
            this.layoutControlItem5,
            this.layoutItemCapture,
            this.emptySpaceItem1,
            this.layoutItemZoomOut,
            this.layoutItemZoomIn,
            this.layoutItemAutoFocus,
            this.layoutItemTryAgain,
            this.layoutItemSave});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(588, 424);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.pnlCameraImage;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 22);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(574, 334);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // layoutItemCapture
            // 
            this.layoutItemCapture.Control = this.btnCapture;
            this.layoutItemCapture.Location = new System.Drawing.Point(408, 356);
            this.layoutItemCapture.MaxSize = new System.Drawing.Size(83, 0);
            this.layoutItemCapture.MinSize = new System.Drawing.Size(83, 54);
            this.layoutItemCapture.Name = "layoutItemCapture";
            this.layoutItemCapture.Size = new System.Drawing.Size(83, 54);
            this.layoutItemCapture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemCapture.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemCapture.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(249, 356);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(76, 54);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemZoomOut
            // 
            this.layoutItemZoomOut.Control = this.btnZoomOut;
            this.layoutItemZoomOut.Location = new System.Drawing.Point(0, 356);
            this.layoutItemZoomOut.MaxSize = new System.Drawing.Size(83, 0);
            this.layoutItemZoomOut.MinSize = new System.Drawing.Size(83, 54);
            this.layoutItemZoomOut.Name = "layoutItemZoomOut";
            this.layoutItemZoomOut.Size = new System.Drawing.Size(83, 54);
            this.layoutItemZoomOut.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemZoomOut.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemZoomOut.TextVisible = false;
            // 
            // layoutItemZoomIn
            // 
            this.layoutItemZoomIn.Control = this.btnZoomIn;
            this.layoutItemZoomIn.Location = new System.Drawing.Point(83, 356);
            this.layoutItemZoomIn.MaxSize = new System.Drawing.Size(83, 0);
            this.layoutItemZoomIn.MinSize = new System.Drawing.Size(83, 54);
            this.layoutItemZoomIn.Name = "layoutItemZoomIn";
            this.layoutItemZoomIn.Size = new System.Drawing.Size(83, 54);
            this.layoutItemZoomIn.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemZoomIn.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemZoomIn.TextVisible = false;
            // 
            // layoutItemAutoFocus
            // 
            this.layoutItemAutoFocus.Control = this.btnAutoFocus;
            this.layoutItemAutoFocus.Location = new System.Drawing.Point(166, 356);
            this.layoutItemAutoFocus.MaxSize = new System.Drawing.Size(83, 0);
            this.layoutItemAutoFocus.MinSize = new System.Drawing.Size(83, 54);
            this.layoutItemAutoFocus.Name = "layoutItemAutoFocus";
            this.layoutItemAutoFocus.Size = new System.Drawing.Size(83, 54);
            this.layoutItemAutoFocus.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemAutoFocus.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemAutoFocus.TextVisible = false;
            // 
            // layoutItemTryAgain
            // 
            this.layoutItemTryAgain.Control = this.btnTryAgain;
            this.layoutItemTryAgain.Location = new System.Drawing.Point(325, 356);
            this.layoutItemTryAgain.MaxSize = new System.Drawing.Size(83, 0);
            this.layoutItemTryAgain.MinSize = new System.Drawing.Size(83, 54);
            this.layoutItemTryAgain.Name = "layoutItemTryAgain";
            this.layoutItemTryAgain.Size = new System.Drawing.Size(83, 54);
            this.layoutItemTryAgain.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemTryAgain.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemTryAgain.TextVisible = false;
            // 
            // layoutItemSave
            // 
            this.layoutItemSave.Control = this.btnSave;
            this.layoutItemSave.Location = new System.Drawing.Point(491, 356);
            this.layoutItemSave.MaxSize = new System.Drawing.Size(83, 0);
            this.layoutItemSave.MinSize = new System.Drawing.Size(83, 54);
            this.layoutItemSave.Name = "layoutItemSave";
            this.layoutItemSave.Size = new System.Drawing.Size(83, 54);
            this.layoutItemSave.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemSave.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemSave.TextVisible = false;
            // 
            // cboCameraSelect
            // 
            this.cboCameraSelect.Location = new System.Drawing.Point(104, 8);
            this.cboCameraSelect.Margin = new System.Windows.Forms.Padding(1);
            this.cboCameraSelect.Name = "cboCameraSelect";
            this.cboCameraSelect.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboCameraSelect.Properties.LargeImages = this.svgImageCollection1;
            this.cboCameraSelect.Properties.NullValuePrompt = "Select a camera";
            this.cboCameraSelect.Properties.SmallImages = this.svgImageCollection1;
            this.cboCameraSelect.Size = new System.Drawing.Size(476, 20);
            this.cboCameraSelect.StyleController = this.layoutControl1;
            this.cboCameraSelect.TabIndex = 6;
            this.cboCameraSelect.SelectedIndexChanged += new System.EventHandler(this.cboCameraSelect_SelectedIndexChanged);
            // 
            // layoutItemCamera
            // 
            this.layoutItemCamera.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutItemCamera.Control = this.cboCameraSelect;
            this.layoutItemCamera.Location = new System.Drawing.Point(0, 0);
            this.layoutItemCamera.Name = "layoutItemCamera";
            this.layoutItemCamera.Size = new System.Drawing.Size(574, 22);
            this.layoutItemCamera.Text = TS.Translate("Available Cameras");
            this.layoutItemCamera.TextSize = new System.Drawing.Size(88, 13);
            // 
            // CaptureImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(588, 424);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.SvgImage = ImageResources.Icon_Camera;
            this.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.Name = "frmCaptureImageFromCamera";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Camera capture");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCaptureImageFromCamera_FormClosing);
            this.Load += new System.EventHandler(this.frmCaptureImageFromCamera_Load);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlCameraImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCapture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemZoomOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemZoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemAutoFocus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemTryAgain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemSave)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboCameraSelect.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemCamera)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Combo box entry that opens the CCTV camera picker
        /// </summary>
        private class SelectCameraPlaceholder
        {
        }
    }
}
