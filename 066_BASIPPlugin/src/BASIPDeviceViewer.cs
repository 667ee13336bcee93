using System;
using System.Windows.Forms;

using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integration.RTSP;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace BASIPPlugin
{
    public class BASIPDeviceViewer : IDeviceViewer, IDeviceConnection, ICCTVPtzControl
    {
        readonly LoggingOracle mLoggingOracle;
        IViewerNotification mNotifier = null;
        DeviceInfo mDeviceInfo = null;
        BASIPIntercomData mPluginDeviceData;
        ctlRTSPPlayer mRTSPPlayer;
        Integration.Common.VideoErrorControl _videoError;
        DigitalPtzController _workQueue;

        /// <summary>
        /// The device definition is deserialized once here, so its connection details must be
        /// present before any logging or connection happens.
        /// </summary>
        public BASIPDeviceViewer(DeviceInfo deviceInfo)
        {
            mDeviceInfo = deviceInfo;
            mPluginDeviceData = IntegrationSerializeHelper.DeserializeItem<BASIPIntercomData>(deviceInfo.Attributes);
            mLoggingOracle = new LoggingOracle(BASIPPluginDescription.IntegrationName, BASIPPluginDescription.HostInterface, mPluginDeviceData.Details.LogVerbosity);
            _videoError = new Integration.Common.VideoErrorControl();
        }//end constructor

        public bool InitialiseUI(
            Control parentPanel,
            IViewerNotification notifier)
        {
            // Runs before any UI is created, so a version mismatch stops setup early.
            Licensing.EnsureVersionLicensed(BASIPPluginDescription.HostInterface, 21, false);
            this.mNotifier = notifier;

            // The player must exist before Connect, IsConnected or SendPtzCommand are called,
            // since those use it without a null check.
            mRTSPPlayer = new ctlRTSPPlayer();
            mRTSPPlayer.Anchor = AnchorStyles.None;
            mRTSPPlayer.Dock = DockStyle.Fill;

            parentPanel.Controls.Add(mRTSPPlayer);
            _videoError.Initialise(mRTSPPlayer);
            mLoggingOracle.LogVideoViewerInitialised(mDeviceInfo);
            mRTSPPlayer.Click += MediaElement_Click;
            mRTSPPlayer.DoubleClick += VideoPlayerMediaElement_DoubleClick;

            // The digital pan/tilt/zoom controller acts on the player's picture, so it is created
            // after the player.
            _workQueue = new DigitalPtzController(mRTSPPlayer);
            return true;
        }//end initialize

        void VideoPlayerMediaElement_DoubleClick(object sender, EventArgs e)
        {
            mNotifier.NotifyDoubleClick();
        }//end VideoPlayerMediaElement_DoubleClick

        void MediaElement_Click(object sender, EventArgs e)
        {
            mNotifier.NotifyClick();
        }//end MediaElement_Click

        /// <summary>
        /// The result of opening the source is not returned; the connected state is read back
        /// through IsConnected instead.
        /// </summary>
        public bool Connect(bool wait)
        {
            var rtspUri = CreateRtspUri(mPluginDeviceData.Details);
            mLoggingOracle.LogVideoViewerConnected(mDeviceInfo);
            bool success = mRTSPPlayer.OpenVideoSourceAsync(rtspUri);
            return IsConnected();
        }//end connect

        Uri CreateRtspUri(IntercomConnectionDetails details)
        {
            // The RTSP credentials take precedence, and the login name and password are used only
            // when the RTSP username or password is blank.
            string username = (String.IsNullOrWhiteSpace(details.RtspUsername)) ? details.Name : details.RtspUsername;
            string password = (String.IsNullOrWhiteSpace(details.RtspPassword)) ? details.Password : details.RtspPassword;
            // Credentials are set on the player before the URI is opened, because the URI itself
            // carries none.
            mRTSPPlayer.SetUserNameAndPassword(username, password);
            return new Uri("rtsp://" + details.Address + "/stream3");
        }//end createRtspUri

        /// <summary>
        /// Called to check if the viewer is connected
        /// </summary>
        public bool IsConnected()
        {
            return mRTSPPlayer.IsVideoSourceOpen();
        }//end is connected

        /// <summary>
        /// Called when the viewer is about to close
        /// </summary>
        public void DestroyConnection()
        {
            // The PTZ controller is stopped before the player it drives is closed and disposed.
            _workQueue?.Stop();
            mRTSPPlayer?.CloseVideoSource();
            mRTSPPlayer?.Dispose();
            mLoggingOracle.LogVideoViewerDisconnected(mDeviceInfo);
        }//end destroy connection

        public void SendPtzCommand(PtzCommand command, int argument)
        {
            mLoggingOracle.LogVideoViewerPtzCommand(mDeviceInfo, command, argument);
            _workQueue.DigitalPtzCommand(command, argument);
        }//end sendPtzCommand

        /// <summary>
        /// Presets are only logged here; the picture is not moved.
        /// </summary>
        public void GotoPtzPreset(int preset)
        {
            mLoggingOracle.LogVideoViewerPtzPreset(mDeviceInfo, preset);
        }//end gotoPtzPreset
    }//end BASIPDeviceViewer
}//end namespace BASIPPlugin
