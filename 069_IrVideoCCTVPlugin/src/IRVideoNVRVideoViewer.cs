using System;
using System.Windows.Forms;
using IXLAVO.Integration.RTSP;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IrVideoCCTVPlugin.IrVideoNvrCore.DataStructures;
using IrVideoCCTVPlugin.PluginDescription;

namespace IrVideoCCTVPlugin
{
    /// <summary>
    /// Live view of one camera: the RTSP player (070) plays the camera's channel from its parent
    /// recorder, with the recorder's login, at rtsp://{recorder host}/{channel}/{stream}; the stream
    /// is the camera's chosen one, else its default profile.
    /// </summary>
    public class IRVideoNVRVideoViewer : IDeviceViewer, IDeviceConnection
    {
        readonly LoggingOracle mLoggingOracle;
        readonly DeviceInfo mDeviceInfo;
        readonly CameraConnectionDetails mCameraDetails;
        readonly RecorderConnectionDetails mRecorderDetails;
        IViewerNotification mNotifier;
        ctlRTSPPlayer mRTSPPlayer;

        public IRVideoNVRVideoViewer(DeviceInfo deviceInfo)
        {
            mDeviceInfo = deviceInfo;
            mCameraDetails = IntegrationSerializeHelper.DeserializeItem<CameraConnectionDetails>(deviceInfo.Attributes) ?? new CameraConnectionDetails();
            mRecorderDetails = IntegrationSerializeHelper.DeserializeItem<IRVideoRecorderData>(deviceInfo.ParentDevice?.Attributes)?.Details ?? new RecorderConnectionDetails();
            mLoggingOracle = new LoggingOracle(IRVideoNVRPluginDescription.INTEGRATION_NAME, IRVideoNVRPluginDescription.HostInterface, mRecorderDetails.LogVerbosity);
        }

        public bool InitialiseUI(Control parentPanel, IViewerNotification notifier)
        {
            mNotifier = notifier;
            mRTSPPlayer = new ctlRTSPPlayer { Dock = DockStyle.Fill };
            parentPanel.Controls.Add(mRTSPPlayer);
            mRTSPPlayer.Click += (sender, e) => mNotifier?.NotifyClick();
            mRTSPPlayer.DoubleClick += (sender, e) => mNotifier?.NotifyDoubleClick();
            mLoggingOracle.LogVideoViewerInitialised(mDeviceInfo);
            return true;
        }

        public bool Connect(bool wait)
        {
            var stream = mCameraDetails.VideoStreamId ?? mCameraDetails.DefaultStreamingProfile;
            var host = new Uri("http://" + mRecorderDetails.Address).Host;
            mRTSPPlayer.SetUserNameAndPassword(mRecorderDetails.Name, mRecorderDetails.Password);
            mRTSPPlayer.OpenVideoSourceAsync(new Uri("rtsp://" + host + "/" + mDeviceInfo.Id + (stream != null ? "/" + stream.streamId : "")));
            mLoggingOracle.LogVideoViewerConnected(mDeviceInfo);
            return IsConnected();
        }

        public bool IsConnected()
        {
            return mRTSPPlayer != null && mRTSPPlayer.IsVideoSourceOpen();
        }

        public void DestroyConnection()
        {
            mRTSPPlayer?.CloseVideoSource();
            mRTSPPlayer?.Dispose();
            mLoggingOracle.LogVideoViewerDisconnected(mDeviceInfo);
        }
    }
}
