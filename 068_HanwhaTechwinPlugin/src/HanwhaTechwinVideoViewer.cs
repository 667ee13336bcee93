/*
 * Wraps an RTSP player control to show live and recorded video from a device whose settings come
 * from serialized recorder and camera attributes. The constructor loads those settings and the
 * logger, and InitialiseUI must run before Connect because Connect sets credentials on the player
 * it creates. Connect asks the device for its information, builds the live stream URI and stores a
 * fixed capability set. Live and playback commands then restart the player on the live or archive
 * URI and record the current StreamMode. That mode also decides frame clamping and whether PTZ
 * commands go to the digital PTZ controller or to the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integration.Util;
using Integration.Common;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using HanwhaTechwinPlugin.PluginDescription;

namespace HanwhaTechwinPlugin
{
    public class HanwhaTechwinVideoViewer : ICCTVVideoViewer
    {
        // General
        LoggingOracle                                           _logOracle;
        /// <summary>
        /// Filled by GetHasTechwinCapabilities during Connect and null before that; read by
        /// SendPTZCommand and GetDeviceCapabilities.
        /// </summary>
        DeviceCapabilities                                      _deviceCapabilities;
        /// <summary>
        /// Starts at the enum default and is set to Live or Archive only after a stream starts; it
        /// decides whether live and seek requests restart the stream and whether frames are
        /// clamped.
        /// </summary>
        StreamMode                                              m_StreamMode;
        IViewerNotification                                     m_Notifier;
        DeviceInfo                                              m_DeviceInfo;
        private HanwhaTechwinRecorderData                       m_DeviceData;    //Stores all the data that is associted with the dvr from the XML File

        // Hanwha Techwin Specific
        private HanwhaTechwinCameraData                         m_CameraData;    //Stores all the data that is associted with the camera from the XML File
        /// <summary>
        /// Created in Connect and used for device information, session keys and PTZ requests.
        /// </summary>
        private HanwhaTechwinRequestManager                     m_RequestManager;
        /// <summary>
        /// Only requested for devices that are not NWC; stays null for NWC devices.
        /// </summary>
        private VideoSessionKey                                 m_LiveVideoSessionKey;
        private UriBuilder                                      m_LiveUri;
        /// <summary>
        /// Requested on the first archive URI build for devices that are not NWC, then reused by
        /// later calls.
        /// </summary>
        private VideoSessionKey                                 m_PlaybackSessionKey;
        private UriBuilder                                      m_PlaybackUri;
        /// <summary>
        /// Returned by the device in Connect; its DeviceType picks which URI formats are used.
        /// </summary>
        private DeviceInformation                               m_DeviceInformation;

        //Hosting Environment
        IXLAVO.Integration.RTSP.ctlRTSPPlayer                   m_rtspPlayer;
        /// <summary>
        /// Shown by ReportConnectionError and hidden at the start of every live or playback
        /// command.
        /// </summary>
        VideoErrorControl                                       m_VideoErrorControl;

        //Digital PTZ
        DigitalPtzController                                    m_DigitalPtzController;
        
        public HanwhaTechwinVideoViewer(DeviceInfo deviceInfo)
        {
            m_DeviceInfo = deviceInfo;
            // Recorder settings come from the parent device's attributes and camera settings from
            // this device's own attributes.
            m_DeviceData = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinRecorderData>(deviceInfo.ParentDevice.Attributes);
            m_CameraData = IntegrationSerializeHelper.DeserializeItem<HanwhaTechwinCameraData>(deviceInfo.Attributes);

            // Needs m_DeviceData for the verbosity, so the recorder attributes must deserialize
            // first.
            _logOracle = new LoggingOracle(PluginConstants.ProductName, HanwhaTechwinPluginDescription.HostInterface, m_DeviceData.LogVerbosity);

            m_VideoErrorControl = new VideoErrorControl();
        }

        /// <summary>
        /// Shows the message in the error control and then throws, so the caller's remaining steps
        /// do not run.
        /// </summary>
        private void ReportConnectionError(string errorMessage)
        {
            m_VideoErrorControl.Show(errorMessage);
            throw new Exception(errorMessage);
        }

        public bool InitialiseUI(Control parentPanel, IViewerNotification notifier)
        {
            // The player library is initialised before the control is created below.
            IXLAVO.Integration.RTSP.ctlRTSPPlayer.InitialiseLibrary(PluginConstants.ProductName, 20, false);
            m_Notifier = notifier;

            m_rtspPlayer = new IXLAVO.Integration.RTSP.ctlRTSPPlayer();
            m_rtspPlayer.Anchor = AnchorStyles.None;
            m_rtspPlayer.Dock = DockStyle.Fill;
            parentPanel.Controls.Add(m_rtspPlayer);
            m_rtspPlayer.Click += new System.EventHandler(m_rtspPlayer_Clicked);
            m_rtspPlayer.DoubleClick += new System.EventHandler(m_rtspPlayer_Doubleclicked);
            m_rtspPlayer.FrameCaptured += new EventHandler<EventArgs>(m_rtspPlayer_FrameCaptured);

            // Wraps the player, so it must be created after m_rtspPlayer and is stopped before the
            // player is disposed.
            m_DigitalPtzController = new DigitalPtzController(m_rtspPlayer);

            _logOracle.LogVideoViewerInitialised(m_DeviceInfo);
            return true;
        }

        private void m_rtspPlayer_Doubleclicked(object sender, EventArgs e)
        {
            m_Notifier.NotifyDoubleClick();
        }

        private void m_rtspPlayer_Clicked(object sender, EventArgs e)
        {
            m_Notifier.NotifyClick();
        }

        /// <summary>
        /// In archive mode, keeps the player below the camera's frame count. Example: TotalFrameNum
        /// 100 and CurrentFrameNum 100 sets it back to 99; a TotalFrameNum of zero or less disables
        /// the clamp.
        /// </summary>
        void m_rtspPlayer_FrameCaptured(object sender, EventArgs e)
        {
            if( m_StreamMode != StreamMode.Archive )
                return;

            if (m_CameraData.TotalFrameNum > 0)
            {
                if (m_rtspPlayer.CurrentFrameNum >= m_CameraData.TotalFrameNum)
                {
                    m_rtspPlayer.CurrentFrameNum = m_CameraData.TotalFrameNum - 1;
                }
            }
        }



        /// <summary>
        /// Runs in a fixed order: request manager, device information, player credentials, live
        /// URI, capabilities. A null device information makes ReportConnectionError throw, so the
        /// later steps are skipped; otherwise the method returns true.
        /// </summary>
        public bool Connect(bool wait)
        {
            _logOracle.LogVideoViewerConnected(m_DeviceInfo);

            m_RequestManager = new HanwhaTechwinRequestManager(_logOracle, m_DeviceData);
            m_DeviceInformation = m_RequestManager.GetDeviceInformation();

            //Device Info
            if (m_DeviceInformation == null)
            {
                ReportConnectionError(String.Format(Strings.ErrorDeviceDidNotRespond, m_DeviceInfo.Name));
            }
            // Uses m_rtspPlayer, so InitialiseUI must have run first.
            m_rtspPlayer.SetCredentials(m_DeviceData.Name, m_DeviceData.Password);

            ConfigureLiveUri();
            GetHasTechwinCapabilities();

            return true;
        }

        /// <summary>
        /// NWC devices get a clip URI built from address, port and device Id; other devices get a
        /// session key and the ONVIF port. Both branches end with the RTSP scheme.
        /// </summary>
        private void ConfigureLiveUri()
        {
            if (m_DeviceInformation.DeviceType == HanwhaDeviceType.NWC)
            {
                m_LiveUri = new UriBuilder(string.Format(HanwhaTechwinRequestGenerator.CommandServerIPCameraClipLiveStream, 
                                                        m_DeviceData.Address, 
                                                        m_DeviceData.Port, 
                                                        m_DeviceInfo.Id));
            }
            else
            {
                m_LiveVideoSessionKey = m_RequestManager.GetSessionKey();

                // Without a session key the id part is left empty, so the live URI carries no
                // session id.
                string idPartString = m_LiveVideoSessionKey != null ?
                    string.Format(HanwhaTechwinRequestGenerator.CommandServerIDPartString, m_LiveVideoSessionKey?.SessionKey) :
                    string.Empty; // No secondary stream available in the system

                m_LiveUri = new UriBuilder(string.Format(HanwhaTechwinRequestGenerator.CommandServerLiveStream,
                                m_DeviceData.Address,
                                m_DeviceData.Port,
                                idPartString));
                // Replaces whatever port the formatted address produced.
                m_LiveUri.Port = m_DeviceData.OnvifPort;
            }

            m_LiveUri.Scheme = PluginConstants.RTSPScheme;
        }

        /// <summary>
        /// NWC devices format the local goToTime directly. Other devices use UTC with an end one
        /// hour later. Example: 10:00 at +02:00 gives a start of 08:00 UTC and an end of 09:00 UTC.
        /// </summary>
        public void ConfigureArchiveUri(DateTimeOffset goToTime)
        {
            if (m_DeviceInformation.DeviceType == HanwhaDeviceType.NWC)
            {
                m_PlaybackUri = new UriBuilder(string.Format(HanwhaTechwinRequestGenerator.CommandServerIPCameraClipPlaybackStream, 
                                                            m_DeviceData.Address, 
                                                            m_DeviceData.Port, 
                                                            goToTime.ToString(HanwhaTechwinRequestGenerator.PlaybackTimeFormat)));
            }
            else
            {
                // Keeps an existing playback key, so the device is asked only once per viewer.
                m_PlaybackSessionKey = m_PlaybackSessionKey ?? m_RequestManager.GetSessionKey();
                string remoteGoToTime = goToTime.UtcDateTime.ToString(HanwhaTechwinRequestGenerator.BeginPlaybackTimeFormat);
                string remoteEndTime= goToTime.UtcDateTime.AddHours(1).ToString(HanwhaTechwinRequestGenerator.BeginPlaybackTimeFormat);
                string playbackIdPartString = m_PlaybackSessionKey?.SessionKey != null ?
                    string.Format(HanwhaTechwinRequestGenerator.CommandServerIDPartString, m_LiveVideoSessionKey?.SessionKey) :
                    "";
                // The query is the start time, the end time and the optional id part, joined in
                // that order.
                string playbackQueryString = string.Concat(HanwhaTechwinRequestGenerator.PlaybackUriString2,
                                    remoteGoToTime,
                                    HanwhaTechwinRequestGenerator.PlaybackUriString3,
                                    remoteEndTime,
                                    playbackIdPartString);
                string playbackUriString = string.Format(HanwhaTechwinRequestGenerator.PlaybackUriString1,
                                    m_DeviceData.Address,
                                    m_DeviceData.Port,
                                    playbackQueryString);
                
                m_PlaybackUri = new UriBuilder(playbackUriString);
            }

            // Both branches switch the built URI to the RTSP scheme.
            m_PlaybackUri.Scheme = PluginConstants.RTSPScheme;
        }

        /// <summary>
        /// Returns true unconditionally, so the IsConnected checks in the live and PTZ paths never
        /// stop them.
        /// </summary>
        public bool IsConnected()
        {
            return true;
        }

        /// <summary>
        /// Stops the digital PTZ controller before disposing the player it wraps.
        /// </summary>
        public void DestroyConnection()
        {
            m_DigitalPtzController.Stop();
            m_rtspPlayer.Dispose();
            _logOracle.LogVideoViewerDisconnected(m_DeviceInfo);
        }

        /// <summary>
        /// Hides the error and resets digital PTZ on every call, but only restarts the stream when
        /// the viewer is not already live.
        /// </summary>
        public void SendLiveCommand()
        {
            m_VideoErrorControl.Hide();
            m_DigitalPtzController.ResetDigitalPTZ();

            if (m_StreamMode == StreamMode.Live || !IsConnected())
                return;

            _logOracle.LogVideoViewerSwitchToLive(m_DeviceInfo);

            m_rtspPlayer.StartStream(m_LiveUri.Uri);
            m_StreamMode = StreamMode.Live;
        }

        /// <summary>
        /// A request for Live is handed to SendLiveCommand. Other commands first reseek when the
        /// viewer is not in archive mode or a specific time is given, then apply the transport
        /// command to the stream.
        /// </summary>
        public void SendPlaybackCommand(AdvancedCCTVPlaybackControlRequest request)
        {
            m_VideoErrorControl.Hide();

            _logOracle.LogVideoViewerPlaybackCommand(m_DeviceInfo, request.PlaybackCommand);
            if( request.PlaybackCommand == PlaybackCommand.Live )
            {
                SendLiveCommand();
                return;
            }

            // Go to time
            if ((m_StreamMode != StreamMode.Archive) || (request.SpecificTime != DateTimeOffset.MinValue))
            {
                m_DigitalPtzController.ResetDigitalPTZ();
                _logOracle.LogVideoViewerPlaybackTime(m_DeviceInfo, request.SpecificTime);
                ConfigureArchiveUri(request.SpecificTime);

                m_rtspPlayer.StartStream(m_PlaybackUri.Uri);
                m_StreamMode = StreamMode.Archive;
            }

            switch (request.PlaybackCommand)
            {
                // Needs no further action, because the seek above has already started the stream
                // at the requested time.
                case PlaybackCommand.GoToTime:
                    break;
                case PlaybackCommand.Play: m_rtspPlayer.Play(); break;
                case PlaybackCommand.SlowReverse: m_rtspPlayer.SlowReverse(); break;
                case PlaybackCommand.SlowForward: m_rtspPlayer.SlowForward(); break;
                // Fast forward and fast reverse pass speeds of 10 and -10 to AdjustSpeed.
                case PlaybackCommand.FastForward: m_rtspPlayer.AdjustSpeed(10); break;
                case PlaybackCommand.Pause: m_rtspPlayer.Pause(); break;
                case PlaybackCommand.FastReverse: m_rtspPlayer.AdjustSpeed(-10); break;
                case PlaybackCommand.StepBack: m_rtspPlayer.StepFrameBack(); break;
                case PlaybackCommand.StepForward: m_rtspPlayer.StepFrameForward(); break;


                // Live returns earlier and never reaches this switch; any command not listed
                // throws with the device name.
                default:
                    throw new Exception(string.Format("Unsupported playback command {0} for device {1}.",
                                                       request.PlaybackCommand, m_DeviceInfo.Name));

            }
        }

        /// <summary>
        /// startPlayback picks Play or GoToTime, and the DateTime becomes the request's
        /// SpecificTime.
        /// </summary>
        public void GotoPlaybackTime(DateTime time, bool startPlayback)
        {
            var advancedCCTVPlaybackControlRequest = new AdvancedCCTVPlaybackControlRequest();
            advancedCCTVPlaybackControlRequest.PlaybackCommand = startPlayback ? PlaybackCommand.Play : PlaybackCommand.GoToTime;
            advancedCCTVPlaybackControlRequest.SpecificTime = time;

            SendPlaybackCommand(advancedCCTVPlaybackControlRequest);
        }

        /// <summary>
        /// Builds a request with only the command set and sends it through the main playback path.
        /// </summary>
        public void SendPlaybackCommand(PlaybackCommand command)
        {
            var request = new AdvancedCCTVPlaybackControlRequest();
            request.PlaybackCommand = command;
            SendPlaybackCommand(request);
        }

        /// <summary>
        /// Reports GoToTime whatever the current stream state is.
        /// </summary>
        public PlaybackCommand GetPlaybackMode()
        {
            return PlaybackCommand.GoToTime;
        }

        public void SendPTZCommand(AdvancedCCTVPtzControlRequest request)
        {
            if (!IsConnected())
                return;

            _logOracle.LogVideoViewerPtzCommand(m_DeviceInfo, request);

            // In archive mode, or when capabilities report no digital PTZ support, commands the
            // digital controller supports are handled on the video image. Every other command goes
            // to the device.
            if (m_StreamMode == StreamMode.Archive || !_deviceCapabilities.DigitalPtzSupported)
            {
                if (m_DigitalPtzController.IsSupportedCommand(request.PtzCommand))
                {
                    // Forward is passed as 1 and backward as 0.
                    m_DigitalPtzController.DigitalPtzCommand(request.PtzCommand, request.Forward ? 1 : 0);
                    return;
                }
            }

            // Sends the request to the device's PTZ through the request manager.
            HanwhaTechwinPTZController.SendPTZCommand(_logOracle, request, m_RequestManager);
        }

        public void SendPtzCommand(PtzCommand command, int argument)
        {
            // Any argument other than zero means forward.
            SendPTZCommand(new AdvancedCCTVPtzControlRequest(m_DeviceInfo, command, argument != 0));
        }

        public void GotoPtzPreset(int preset)
        {
            // The preset number is sent as its decimal string.
            SendPTZCommand(new AdvancedCCTVPtzControlRequest(m_DeviceInfo, preset.ToString()));
        }

        /// <summary>
        /// Builds a fixed capability set without querying the device; the result replaces
        /// _deviceCapabilities.
        /// </summary>
        private void GetHasTechwinCapabilities()
        {
            DeviceCapabilities capabilities = new DeviceCapabilities();

            // PTZ
            capabilities.PtzPresets = new List<PtzPresetDetails>();
            capabilities.PtzTours = new List<PtzPresetDetails>();
            capabilities.AudioCommands = 0;
            capabilities.ExportCommands = 0;
            capabilities.PlaybackCommands = PlaybackCommand.Pause | PlaybackCommand.SlowReverse | PlaybackCommand.Play
                                                | PlaybackCommand.FastReverse | PlaybackCommand.Live
                                                | PlaybackCommand.FastForward | PlaybackCommand.SlowForward;

            // Offered speeds are symmetric from -32 to 32, including 0 and the half speeds.
            capabilities.PlaybackSpeedOptions = new List<double>() { -32, -16, -8, -4, -2, -1, -0.5, 0, 0.5, 1, 2, 4, 8, 16, 32 };
            capabilities.PtzCommands = PtzCommand.Left
                                       | PtzCommand.Right
                                       | PtzCommand.Down
                                       | PtzCommand.Up
                                       | PtzCommand.SpeedDeviceMoveLeft
                                       | PtzCommand.SpeedDeviceMoveRight
                                       | PtzCommand.SpeedDeviceMoveDown
                                       | PtzCommand.SpeedDeviceMoveUp
                                       | PtzCommand.ZoomIn
                                       | PtzCommand.ZoomOut
                                       | PtzCommand.LensZoomNearDevice
                                       | PtzCommand.LensZoomFarDevice
                                       | PtzCommand.FocusNear
                                       | PtzCommand.FocusFar
                                       | PtzCommand.BrarozoOpen
                                       | PtzCommand.BrarozoClose
                                       | PtzCommand.Stop
                                       | PtzCommand.GotoPreset;
            // With this set to true, SendPTZCommand routes to the digital controller only in
            // archive mode.
            capabilities.DigitalPtzSupported = true;

            _deviceCapabilities = capabilities;
        }

        /// <summary>
        /// Ignores the deviceInfo argument and returns the set stored by Connect, which is null
        /// before Connect.
        /// </summary>
        public DeviceCapabilities GetDeviceCapabilities(DeviceInfo deviceInfo)
        {
            return _deviceCapabilities;
        }
    }
}
