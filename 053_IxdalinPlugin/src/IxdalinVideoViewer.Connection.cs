using System;
using Ixdalin.VideoSDK.CameoLib;
using Ixdalin.VideoSDK.Device;
using Ixdalin.VideoSDK.Live;

namespace IxdalinPlugin
{
    /// <summary>The viewer's connection to the camera and the start of its recordings search.</summary>
    public partial class IxdalinVideoViewer
    {
        /// <summary>
        /// Connects the camera's video input through the VideoSDK and shows it live; false, with the
        /// error on the video, when the device does not connect.
        /// </summary>
        public bool Connect(bool wait)
        {
            _deviceConnector = new DeviceConnectorClass();
            _deviceProxyLive = ConnectDevice();
            if (!IsConnected())
            {
                _videoErrorControl.Show($"Unable to connect to camera {_deviceInfo.Name}");
                return false;
            }

            _deviceProxyPlayback = _deviceProxyLive;
            m_cameo = (Cameo)m_axCameo.GetOcx();
            _cameraController = _deviceProxyLive.GetCameraController(_ixdalinCameraAttributes.LogicalNumber);
            _playbackController = _deviceProxyPlayback.PlaybackController;
            _mediaDatabase = _deviceProxyPlayback.MediaDatabase;
            UpdateCapabilities();

            m_cameo.SetVideoStream(_deviceProxyLive.VideoInputs[_ixdalinCameraAttributes.LogicalNumber].Stream);
            _streamMode = IXLAVO.Integration.Util.StreamMode.Live;
            _loggerOracle.LogVideoViewerConnected(_deviceInfo);
            return true;
        }

        /// <summary>
        /// Searches the recordings for the camera's track at the requested time; the track found
        /// plays once the search has run long enough (mediaDB_SearchIdleCallback).
        /// </summary>
        private void Initialise_PlaybackSearch()
        {
            _eventTrack = null;
            _pb_setTrackDatabaseCallback = true;
            _playbackSearchSession = _mediaDatabase.Search(m_playbackCommand.SetTime, SearchTypeDurationCallback, mediaDB_SearchIdleCallback);
        }
    }
}
