/*
 * Shows a live view from a tethered still camera and captures full photos from it, through a
 * CameraDeviceManager shared by every instance of this form. Initialize subscribes each form to
 * the manager's connect, disconnect and capture events and counts the live forms.
 * SetSelectedCamera picks a device by serial number; when the selected camera finishes
 * initialising, live view starts and a WinForms timer polls frames into the picture box.
 * CaptureImage stops live view, triggers a photo and waits until DeviceManager_PhotoCaptured
 * stores the image and signals an event, then restarts live view. DestroyViewer unsubscribes, and
 * once the count drops to zero it disconnects and disposes every camera.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
using IXLAVO.Util;
using CameraControl.Devices;
using CameraControl.Devices.Canon;
using System.Runtime.InteropServices;
using CameraControl.Devices.Classes;
using CameraControl.Devices.Nikon;
using Canon.Eos.Framework;

namespace IXLAVO.Integriti.Integration.ViewerCommon
{
    public class DSLRCameraViewerForm : ViewerForm
    {
        /// <summary>
        /// Null when no camera is chosen or after ClearCamera; the init, disconnect and capture
        /// handlers compare against it with Equals to ignore cameras that other forms have
        /// selected.
        /// </summary>
        private ICameraDevice m_selectedCamera;
        /// <summary>
        /// A WinForms timer ticks on the UI thread, so each tick reads a frame and sets the picture
        /// box directly; its interval is left at the Timer default of 100 ms.
        /// </summary>
        private System.Windows.Forms.Timer m_liveViewTimer = new System.Windows.Forms.Timer();
        private PictureBox m_pictureBoxLiveViewImage;
        /// <summary>
        /// Reset before each capture and set in the capture handler's finally block, so the waiting
        /// capture loop wakes whether the transfer succeeded or failed.
        /// </summary>
        private AutoResetEvent m_waitForCapture = new AutoResetEvent(false);
        /// <summary>
        /// Static: the first Initialize creates one manager, and all forms share it.
        /// </summary>
        private static CameraDeviceManager s_deviceManager;
        /// <summary>
        /// Counts initialised forms; Initialize increments it, DestroyViewer decrements it, and the
        /// form that brings it to zero disconnects all cameras.
        /// </summary>
        private static int s_viewerCount;
        /// <summary>
        /// Written by the capture handler and read by CaptureImage after the wait handle is
        /// signalled; null means no photo arrived.
        /// </summary>
        private Image m_image;

        public DSLRCameraViewerForm(int viewerId, IntPtr parentWindowHandle)
            : base(viewerId, parentWindowHandle)
        {
           
            this.m_liveViewTimer.Tick += new EventHandler(this.m_liveViewTimer_Tick);
            this.m_pictureBoxLiveViewImage = new PictureBox();
            this.m_pictureBoxLiveViewImage.BackColor = Color.Transparent;
            this.m_pictureBoxLiveViewImage.Dock = DockStyle.Fill;
            this.m_pictureBoxLiveViewImage.SizeMode = PictureBoxSizeMode.Zoom;

            this.Controls.Add(this.m_pictureBoxLiveViewImage);
            // Brought to the front so frames cover the status text; StartLiveStream does the same
            // again after a successful start.
            this.m_pictureBoxLiveViewImage.BringToFront();

            this.UpdateStatusText(TS.Translate("No Camera Selected"));
        }

        public override void Initialize(Guid pluginId, DeviceInfo cameraInfo)
        {
            base.Initialize(pluginId, cameraInfo);

            // The first form creates the manager; later forms reuse it but still add their own
            // handlers below, so each manager event reaches every live form.
            if (s_deviceManager == null)
            {
                s_deviceManager = new CameraDeviceManager {DetectWebcams = false, DisableNativeDrivers = false};
              
            }
            s_deviceManager.CameraConnected += DeviceManager_CameraConnected;
            s_deviceManager.CameraDisconnected += DeviceManager_CameraDisconnected;
            s_deviceManager.PhotoCaptured += DeviceManager_PhotoCaptured;
            // Interlocked keeps the count consistent if forms initialise on different threads;
            // DestroyViewer decrements it the same way.
            Interlocked.Increment(ref s_viewerCount);
            try
            {
                // The first connection attempt runs with UseExperimentalDrivers on; any exception
                // falls back to a second attempt with it off, passing true.
                s_deviceManager.UseExperimentalDrivers = true;
                s_deviceManager.ConnectToCamera();
            }
            catch
            {
                //Will work around new change causing connect to lock up.
                s_deviceManager.UseExperimentalDrivers = false;
                s_deviceManager.ConnectToCamera(true);
            }
        }

        /// <summary>
        /// Every form subscribes to every connected camera, so each form checks that the camera is
        /// its own selection before starting live view.
        /// </summary>
        void Cam_CameraInitDone(ICameraDevice cameraDevice)
        {
            if (cameraDevice.Equals(m_selectedCamera))
            {
                this.StartLiveStream();
            }
        }

        private void DeviceManager_CameraConnected(ICameraDevice cameraDevice)
        {
            // Each form adds its own handler to each camera as it connects; the disconnect handler
            // removes it again.
            cameraDevice.CameraInitDone += Cam_CameraInitDone;
            cameraDevice.CaptureInSdRam = true;
        }

        private void DeviceManager_CameraDisconnected(ICameraDevice cameraDevice)
        {
            cameraDevice.CameraInitDone -= Cam_CameraInitDone;

            if (cameraDevice.Equals(m_selectedCamera))
            {
                this.ClearCamera();
            }
        }

        /// <summary>
        /// Builds one entry per connected device, using the serial number as ID; any exception
        /// yields null rather than an empty list, so callers must check for null.
        /// </summary>
        internal List<StreamingProfileDetails> GetAvailableCameras()
        {
            try
            {
                return s_deviceManager.ConnectedDevices.Select(d => new StreamingProfileDetails { ID = d.SerialNumber, Name = d.DeviceName }).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A null or empty id clears the selection. Otherwise the first device with a matching
        /// serial is chosen; if none matches, the selection becomes null and StartLiveStream
        /// returns without starting.
        /// </summary>
        public void SetSelectedCamera(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                this.ClearCamera();
            }
            else
            {
                var selectedDevice =
                    s_deviceManager.ConnectedDevices.FirstOrDefault(d => d.SerialNumber == id);

                this.m_selectedCamera = selectedDevice;
                // The shared manager holds one selected device, so the form that selected most
                // recently decides it for all forms.
                s_deviceManager.SelectedCameraDevice = this.m_selectedCamera;
                this.StartLiveStream();
            }
        }

        /// <summary>
        /// Live view is stopped while the camera reference still exists, because StopLiveView needs
        /// it to stop the stream.
        /// </summary>
        public void ClearCamera()
        {
            this.StopLiveView();

            this.m_selectedCamera = null;
        }

        #region LiveView

        private void StartLiveStream()
        {
            // When called from a thread other than the form's, the call is re-run synchronously
            // through Invoke, because the timer and picture box are touched below.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.StartLiveStream));
                return;
            }

            if (!this.IsDeviceAvailable())
            {
                return;
            }

            try
            {
                // Only cameras that report live-view capability start streaming; every other
                // outcome, including an exception, falls through to the unavailable status.
                if (this.m_selectedCamera.GetCapability(CapabilityEnum.LiveView))
                {
                    var cameraSdkBased = this.m_selectedCamera as CanonSDKBase;
                    // monitor lock
                    // this code allows to hold the lcd brightness on some models
                    if (
                        cameraSdkBased != null && !this.m_selectedCamera.DeviceName.Contains("EOS") &&
                        cameraSdkBased.Camera.GetProperty(0x605) == 0L)
                    {
                        //activates the monitor
                        cameraSdkBased.Camera.SendCommand(0x10F, 1);
                    }
                    // The timer begins polling only after StartLiveView returns without throwing.
                    this.m_selectedCamera.StartLiveView();
                    this.m_liveViewTimer.Start();
                    this.UpdateStatusText(null);
                    this.m_pictureBoxLiveViewImage.BringToFront();

                    return;
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARNING, ex, "Error starting live stream for {0}", this.m_selectedCamera?.DeviceName);
            }

            this.UpdateStatusText(TS.Translate("Live View Unavailable"));
        }

        /// <summary>
        /// Returns false with no camera or a disconnected one. A NikonBase camera also counts as
        /// unavailable until its LiveViewImageZoomRatio is non-null, while other camera types pass.
        /// </summary>
        private bool IsDeviceAvailable()
        {
            if (this.m_selectedCamera == null)
            {
                return false;
            }
            if (!this.m_selectedCamera.IsConnected)
            {
                return false;
            }

            var nikonBase = this.m_selectedCamera as NikonBase;
            return nikonBase == null || nikonBase.LiveViewImageZoomRatio != null;
        }

        /// <summary>
        /// Works with no camera selected: the timer stops and the picture is cleared first, and
        /// every exception is swallowed.
        /// </summary>
        private void StopLiveView()
        {
            try
            {
                this.m_liveViewTimer.Stop();
                this.m_pictureBoxLiveViewImage.Image = null;

                if (this.m_selectedCamera != null && this.m_selectedCamera.IsConnected)
                {
                    this.m_selectedCamera.StopLiveView();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Any failure to fetch or decode a frame is swallowed and the previous picture stays, so
        /// one bad frame only skips one tick.
        /// </summary>
        private void m_liveViewTimer_Tick(object sender, EventArgs e)
        {
            LiveViewData viewData = null;
            try
            {
                viewData = this.m_selectedCamera?.GetLiveViewImage();
            }
            catch (Exception)
            {
            }
            if (viewData?.ImageData == null)
            {
                return;
            }

            try
            {
                // The JPEG data starts at ImageDataPosition; for example, with 5000 bytes and
                // position 32 the stream covers the last 4968 bytes.
                using (var stream = new MemoryStream(viewData.ImageData, viewData.ImageDataPosition,
                    viewData.ImageData.Length - viewData.ImageDataPosition))
                {
                    using (var frame = new Bitmap(stream))
                    {
                        // Copying into a new Bitmap lets the stream-backed frame and its stream be
                        // disposed, because a Bitmap built from a stream needs that stream for its
                        // lifetime.
                        this.m_pictureBoxLiveViewImage.Image = new Bitmap(frame);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion LiveView

        /// <summary>
        /// Returns the captured photo re-encoded as PNG bytes, or null when the capture produced no
        /// image; capture errors are rethrown from CaptureImage.
        /// </summary>
        internal byte[] ExportCurrentFrame()
        {
            var image = this.CaptureImage();
            if(image == null) { return null; }

            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        #region capturing

        private Image CaptureImage()
        {
            // Live view is stopped before the photo is taken, and is restarted here only when an
            // image came back or in the catch block.
            this.StopLiveView();

            try
            {
                this.m_image = null;

                // Clearing any leftover signal makes the wait below return only for this capture.
                this.m_waitForCapture.Reset();
                this.m_selectedCamera.CapturePhoto();

                // Waits up to 200 × 100 ms, about 20 seconds, and pumps window messages with
                // DoEvents between waits because this runs on the UI thread.
                for (int i = 0; i < 200; i++)
                {

                    if (this.m_waitForCapture.WaitOne(100))
                    {
                        if (this.m_image != null)
                        {
                            this.StartLiveStream();
                        }
                        // After a failed transfer the handler signals with m_image still null and
                        // has already restarted live view itself, so null is returned without a
                        // second restart.
                        return this.m_image;
                    }

                    Application.DoEvents();
                }

                // When the 20 seconds run out, the catch below clears the camera's busy flag,
                // restarts live view and rethrows.
                throw new Exception("No response from Camera");
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARNING, ex, "Error capturing photo from {0}", this.m_selectedCamera?.DeviceName);
                this.m_selectedCamera.IsBusy = false;
                this.StartLiveStream();
                throw;
            }
        }

        /// <summary>
        /// Handles only photos from the selected camera. The photo is transferred to a temporary
        /// JPEG with a GUID name, copied into memory, and the file is then deleted.
        /// </summary>
        private void DeviceManager_PhotoCaptured(object sender, PhotoCapturedEventArgs eventArgs)
        {
            if (!eventArgs.CameraDevice.Equals(this.m_selectedCamera))
            {
                return;
            }

            string path = Path.Combine(Path.GetTempPath(), string.Format("{0}.jpeg", Guid.NewGuid()));

            try
            {
                eventArgs.CameraDevice.TransferFile(eventArgs.Handle, path);
                using (var bitmap = new Bitmap(path))
                {
                    // The copy outlives the file-backed bitmap, which is disposed before the
                    // finally block deletes the file.
                    this.m_image = new Bitmap(bitmap);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARNING, ex, "Error processing captured photo from {0}", this.m_selectedCamera?.DeviceName);
                this.StartLiveStream();
            }
            finally
            {
                // Signalled in finally so CaptureImage wakes even after a failed transfer.
                this.m_waitForCapture.Set();

                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                // The busy flag is cleared on every path that passes the camera check, success or
                // failure.
                eventArgs.CameraDevice.IsBusy = false;
            }
        }
        #endregion capturing

        #region PTZ
        /// <summary>
        /// Zoom commands start or stop movement according to StartMovement; FocusNear runs one
        /// autofocus whatever StartMovement is; any other command throws NotSupportedException. A
        /// camera must be selected.
        /// </summary>
        internal void HandlePtzCommand(AdvancedCCTVPtzControlRequest commandParams)
        {
            switch (commandParams.Command)
            {
                case PtzCommand.ZoomOut:
                    if (commandParams.StartMovement)
                    {
                        this.m_selectedCamera.StartZoom(ZoomDirection.ZoomOut);
                    }
                    else
                    {
                        this.m_selectedCamera.StopZoom(ZoomDirection.ZoomOut);
                    }
                    break;
                case PtzCommand.ZoomIn:
                    if (commandParams.StartMovement)
                    {
                        this.m_selectedCamera.StartZoom(ZoomDirection.ZoomIn);
                    }
                    else
                    {
                        this.m_selectedCamera.StopZoom(ZoomDirection.ZoomIn);
                    }
                    break;
                case PtzCommand.FocusNear:
                    this.m_selectedCamera.AutoFocus();
                    break;
                default:
                    throw new NotSupportedException(string.Format("Unsupported PTZ Command: {0}", commandParams.Command));
            }
        }

        /// <summary>
        /// With no camera the default capabilities come back. Otherwise frame export and FocusNear
        /// are always offered, and zoom only for PTZ-capable cameras. Exceptions are swallowed, so
        /// a partly filled object can be returned.
        /// </summary>
        internal DeviceCapabilities GetCurrentCameraCapabilities()
        {
            var caps = new DeviceCapabilities();

            try
            {
                if (this.m_selectedCamera == null)
                {
                    return caps;
                }

                caps.SupportedExportCommands = ExportCommand.ExportCurrentFrame;
                caps.SupportedPtzCommands = PtzCommand.FocusNear;

                if (this.m_selectedCamera.GetCapability(CapabilityEnum.PTZ))
                {
                    caps.SupportsPhysicalPtz = true;
                    // For a PTZ camera the flags become FocusNear | ZoomIn | ZoomOut.
                    caps.SupportedPtzCommands |= PtzCommand.ZoomIn | PtzCommand.ZoomOut;
                }

                // The profiles list every connected device, not just the selected one.
                caps.StreamingProfiles = s_deviceManager.ConnectedDevices.Select(d => new StreamingProfileDetails { ID = d.SerialNumber, Name = d.DeviceName }).ToList();
            }
            catch (Exception)
            {

            }

            return caps;
        }

        public bool CanZoom()
        {
            if (this.m_selectedCamera == null) { return false; }

            return this.m_selectedCamera.GetCapability(CapabilityEnum.PTZ);
        }

        public bool CanAutoFocus()
        {
            if (this.m_selectedCamera == null) { return false; }

            return true;//if we have a connected camera, then autofocus is available.
        }
        #endregion PTZ

        /// <summary>
        /// The EosCamera of each CanonSDKBase device is gathered while the devices are still listed
        /// as connected, so those cameras can be disposed after the disconnect loop.
        /// </summary>
        protected override void DestroyViewer()
        {
            System.Collections.Generic.List<EosCamera> cameras = s_deviceManager.ConnectedDevices.OfType<CanonSDKBase>().Select(c => c.Camera).ToList();
            s_deviceManager.CameraConnected -= DeviceManager_CameraConnected;
            s_deviceManager.CameraDisconnected -= DeviceManager_CameraDisconnected;
            s_deviceManager.PhotoCaptured -= DeviceManager_PhotoCaptured;

            // The cameras stay connected while other viewers remain, so this viewer's live view
            // timer is stopped here rather than left polling the camera.
            this.m_liveViewTimer.Stop();

            // Forms that are not the last return here, leaving the shared manager and cameras
            // connected; with three forms, only the third DestroyViewer disconnects them.
            if (Interlocked.Decrement(ref s_viewerCount) > 0)
            {
                return;
            }

            // ToList takes a snapshot, so disconnecting cameras does not change the collection
            // being enumerated.
            foreach (ICameraDevice cameraDevice in s_deviceManager.ConnectedDevices.ToList())
            {
                s_deviceManager.DisconnectCamera(cameraDevice);
            }

            foreach (EosCamera camera in cameras)
            {
                camera.Dispose();
            }

            return;
        }
    }
}
