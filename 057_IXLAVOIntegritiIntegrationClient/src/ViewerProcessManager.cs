/*
 * Launches an external viewer executable as a child process and talks to it over a named messaging
 * channel. CreateProcess opens a channel under a fresh GUID, then starts the viewer with this
 * process's id and that name as arguments. Messages from the viewer either update device state in
 * the client session or are answered with licence data. CleanupProcess asks a running viewer to
 * exit, kills it after a timeout, and releases the channel; ConfirmProcessRunning relaunches the
 * viewer when it is gone.
 */
using System;
using System.Diagnostics;
using System.IO;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.ORM;
using IXLAVO.Util;
using Singletons;

namespace IXLAVO.Integriti.Integration.Client
{
    /// <summary>
    /// Rectangle of one viewer in a layout, plus an arbitrary tag, a main-viewer flag and a
    /// surrounding-camera position.
    /// </summary>
    [Serializable]
    public class ViewerLayoutLocation
    {
        /// <summary>
        /// Defaults to a 1x1 rectangle at the origin, with IsMainViewer false.
        /// </summary>
        public ViewerLayoutLocation()
        {
            X = Y = 0;
            Width = Height = 1;
        }

        public ViewerLayoutLocation(int x, int y, int width, int height, bool isMainViewer = false)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
            IsMainViewer = isMainViewer;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public object Tag { get; set; }
        public bool IsMainViewer { get; set; }
        public SurroundingCamerasPosition Position { get; set; }

        /// <summary>
        /// Position then size, so X=10, Y=20, 640 by 480 gives "10 20 640x480"; tag, flag and
        /// position are left out.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} {1} {2}x{3}", X, Y, Width, Height);
        }
    }

    /// <summary>
    /// Subclasses supply only the executable name; an instance holds at most one viewer process and
    /// one channel at a time.
    /// </summary>
    public abstract class ViewerProcessManager
    {
        private Process mViewerProcessProxy;
        private IMessagingServices viewerIPC;
        private SynchronousRequestManager messageSync;

        public abstract string FileName { get; }

        public IMessagingServices ViewerIPC { get { return viewerIPC; } set { viewerIPC = value; } }
        public SynchronousRequestManager MessageSync { get { return messageSync; } set { messageSync = value; } }

        public void CreateProcess()
        {
            // Looks for the executable beside the running program's main module; if it is missing,
            // nothing starts and the channel stays unset.
            if (!File.Exists(Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), FileName)))
                return; 

            var commsName = StartIPCC();
            StartProcess(commsName);
        }

        private string StartIPCC()
        {
            // The GUID becomes the channel name, and the returned name is what the viewer is told
            // to connect to.
            var newName = Guid.NewGuid().ToString();
            ViewerIPC = new ViewerIPCServices(newName, true);

            ViewerIPC.Initialize();
            ViewerIPC.MessageReceived += ProcessIPCMessages;
            ViewerIPC.Start();
            MessageSync = new SynchronousRequestManager(ViewerIPC);
            return newName;
        }

        private void StartProcess(string commsName)
        {
            mViewerProcessProxy = new Process();
            mViewerProcessProxy.StartInfo.FileName = FileName;
            mViewerProcessProxy.StartInfo.UseShellExecute = false;
            mViewerProcessProxy.StartInfo.CreateNoWindow = true;
            // Two arguments: this process's id, then the quoted channel name, e.g. 4120 "<guid>".
            mViewerProcessProxy.StartInfo.Arguments = string.Format("{0} \"{1}\"", Process.GetCurrentProcess().Id.ToString(), commsName);
            // Without EnableRaisingEvents, Exited never fires, so a viewer that ends on its own
            // would not be cleaned up.
            mViewerProcessProxy.EnableRaisingEvents = true;
            mViewerProcessProxy.Exited += mViewerProcessProxy_Exited;
            mViewerProcessProxy.Start();
        }

        void mViewerProcessProxy_Exited(object sender, EventArgs e)
        {
            // Only the viewer that is still current is cleaned up; a replaced one is already gone.
            if (!ReferenceEquals(sender, mViewerProcessProxy))
                return;
            CleanupProcess();
        }

        public void CleanupProcess()
        {
            // Querying HasExited can throw; then the reference is dropped, and only the channel
            // and request manager are released below.
            try
            {
                var hasProcessExited = mViewerProcessProxy?.HasExited ?? true;
            }
            catch
            {
                mViewerProcessProxy = null;
            }
            
            if (mViewerProcessProxy != null && !mViewerProcessProxy.HasExited)
            {
                // For a live viewer: dispose the request manager, send an exit message, release
                // the channel, then allow 3000 ms before killing; with no channel it is killed at
                // once.
                if (MessageSync != null)
                {
                    MessageSync.Dispose();
                    MessageSync = null;
                }

                if (ViewerIPC != null)
                {
                    ViewerIPC.BroadcastMessage(new ExitIPCMessage());
                    ViewerIPC.MessageReceived -= ProcessIPCMessages;
                    ViewerIPC.Dispose();
                    ViewerIPC = null;

                    if (!mViewerProcessProxy.WaitForExit(3000))
                        mViewerProcessProxy.Kill();
                }
                else
                    mViewerProcessProxy.Kill();
            }

            // Also reached when the viewer has already exited or never started, so the channel and
            // request manager are released either way.
            if (ViewerIPC != null)
            {
                ViewerIPC.MessageReceived -= ProcessIPCMessages;
                ViewerIPC.Dispose();
                ViewerIPC = null;
            }
            if (MessageSync != null)
            {
                MessageSync.Dispose();
                MessageSync = null;
            }
        }

        public bool ConfirmProcessRunning()
        {
            // Alive means an unexited process plus an open channel; anything less triggers cleanup
            // and a fresh launch.
            if (mViewerProcessProxy != null && !mViewerProcessProxy.HasExited && ViewerIPC != null)
                return true;

            CleanupProcess();

            try
            {
                CreateProcess();
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Critical, ex, "Could not restart CCTV Viewer On Demand Process");
                CleanupProcess();
            }

            // Rechecked because CreateProcess returns quietly when the executable is missing,
            // leaving the channel null, so the result is false.
            return mViewerProcessProxy != null && !mViewerProcessProxy.HasExited && ViewerIPC != null;
        }

        private void ProcessIPCMessages(object sender, MessageReceivedEventArgs e)
        {
            // Applies the update to the device's stored state, creating one from the device if
            // none exists; an unknown device id ignores the message.
            if (e.Message is NotifyStateUpdateIPCMessage)
            {
                var statusUpdate = e.Message as NotifyStateUpdateIPCMessage;
                var deviceState = ClientSession.Current.DataServices.GetObjectById<IntegratedDeviceState>(statusUpdate.DeviceId);
                if (deviceState == null)
                {
                    var device = ClientSession.Current.DataServices.GetObjectById<IntegratedDevice>(statusUpdate.DeviceId);
                    if (device == null) return;
                    deviceState = new IntegratedDeviceState(device);
                }
                deviceState.State = (DeviceState)statusUpdate.State;
                deviceState.Status = statusUpdate.Status;
                ClientSession.Current.DataServices.SaveEntity(deviceState);
            }
            else if (e.Message is RequestLicenseInfoIPCMessage)
            {
                // Answered on the request itself, with the licence features serialized into
                // LicenseInfoXml.
                var licenseMsg = e.Message as RequestLicenseInfoIPCMessage;
                var fb = ClientSession.Current.Services.IntegrationServices.GetLicenseFeatures();
                var response = new LicenseInfoIPCMessage();
                response.LicenseInfoXml = SerializeHelper.SerializeItem(fb);
                licenseMsg.Reply(response);
            }          
        }

        /// <summary>
        /// Does nothing while no channel is open, such as before CreateProcess or after
        /// CleanupProcess.
        /// </summary>
        public void BroadcastMessage(CCTVIPCMessage message)
        {
            if (ViewerIPC != null)
                ViewerIPC.BroadcastMessage(message);
        }
    }
}
