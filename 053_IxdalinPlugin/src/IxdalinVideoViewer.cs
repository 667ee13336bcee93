/*
 * Shows one camera of a recorder in an SDK video control, and drives its live view, recorded
 * playback, PTZ, audio and export on the host's behalf. The constructor reads camera and recorder
 * settings from serialized attributes, and InitialiseUI then builds the control and the digital
 * PTZ controller. Most commands assume both have run. Playback is asynchronous: a media database
 * search reports matching tracks through callbacks, and the lowest-numbered match is kept in
 * _eventTrack. When the search is far enough along, the idle callback attaches that track, seeks
 * to the stored request's time and replays the request. Live and playback share the one display
 * control, and _streamMode records which source is attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Interface;
using Ixdalin.VideoSDK.AxCameoLib;
using Ixdalin.VideoSDK.CameoLib;
using IXLAVO.Integration.Util;
using Ixdalin.VideoSDK.Live;
using Ixdalin.VideoSDK.MediaDatabase;
using Ixdalin.VideoSDK.GCALib;
using Ixdalin.VideoSDK.Device;
using System.Diagnostics;
using Ixdalin.VideoSDK;
using System.Web;
using IxdalinPlugin.PluginDescription;
using LogLevel = IXLAVO.Logging.LogLevel;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IxdalinPlugin
{
    public partial class IxdalinVideoViewer : ICCTVVideoViewer
    {
        /// <summary>
        /// Writes the plugin's log lines at the verbosity taken from the recorder settings.
        /// </summary>
        private LoggingOracle _loggerOracle;
        /// <summary>
        /// Filled by UpdateCapabilities. It stays null until that runs, and SendPTZCommand reads
        /// PtzControlEnabled from it.
        /// </summary>
        private DeviceCapabilities _deviceCapabilities;
        /// <summary>
        /// Either Live or Playback. It switches the timestamp source in device_Timer and which PTZ
        /// path SendPTZCommand uses, and SendPlaybackCommand uses it to decide whether a new
        /// playback search must start.
        /// </summary>
        private StreamMode _streamMode;
        private IViewerNotification _m_notifier;
        private InterfaceTypes.DeviceInfo _deviceInfo;
        private RecorderConnectionDetails _recorderConnectionDetails;
        private IxdalinCameraAttributes _ixdalinCameraAttributes;
        private DeviceConnector _deviceConnector;
        /// <summary>
        /// Live connection. IsConnected judges the viewer's connection by this proxy alone, and
        /// live video and audio channels are indexed from it.
        /// </summary>
        private DeviceProxy _deviceProxyLive;
        private DeviceProxy _deviceProxyPlayback;

        private AxCameo m_axCameo;
        private Cameo m_cameo;
        private Integration.Common.VideoErrorControl _videoErrorControl;
        private DigitalPtzController _digitalPtzController;
        private CameraController _cameraController;
        private PlaybackController _playbackController;
        private MediaDatabase _mediaDatabase;
        /// <summary>
        /// Passed to FindMatchingTrack as set_pb. When true, a track whose source ID equals the
        /// logical number is accepted without a host check.
        /// </summary>
        private bool _pb_setTrackDatabaseCallback = false;
        /// <summary>
        /// Best matching recording track found so far. AddTrackToJoin keeps the lowest TrackID, and
        /// Initialise_PlaybackTrack requires it to be set.
        /// </summary>
        private Track _eventTrack;
        private SearchSession _playbackSearchSession;
        /// <summary>
        /// Last playback request. The search idle callback replays it, and GetPlaybackMode reports
        /// its command.
        /// </summary>
        private AdvancedCCTVPlaybackControlRequest m_playbackCommand;

        /// <summary>
        /// Last volume applied through SetVolume, seeded from the audio stream on audio
        /// initialisation. ChangeVolume steps from this value, not from the stream.
        /// </summary>
        private int _volume = 0;
        private const int MAX_SEARCH_RETRIES = 5;
        /// <summary>
        /// Used with value 100 in three places: as the search progress threshold, as the default
        /// Play speed and as the volume ceiling.
        /// </summary>
        private const int MAX_TRACK_SEARCH_TIME_MS = 100;

        private AudioInput _audioInput;
        private Ixdalin.VideoSDK.AudioLib.AudioReceiverClass _audioReceiver;
        private AudioOutput _audioOutput;
        private Ixdalin.VideoSDK.AudioLib.AudioSourceClass _audioSource;
        /// <summary>
        /// Set once Initialise_PlaybackAudio has run, even if it could not find inputs or outputs,
        /// so setup is never retried.
        /// </summary>
        private bool _audioInitialised;
        public IxdalinVideoViewer(InterfaceTypes.DeviceInfo deviceInfo)
        {
            // Settings come from the host's device record. The camera's own attributes give
            // channel and playback overrides, and the parent device gives recorder-wide connection
            // details.
            _deviceInfo = deviceInfo;

            // When deserialization gives null, the camera falls back to logical channel 1 with no
            // other overrides.
            _ixdalinCameraAttributes = IntegrationSerializeHelper.DeserializeItem<IxdalinCameraAttributes>(_deviceInfo.Attributes)
                ?? new IxdalinCameraAttributes() { LogicalNumber = 1 };

            // The recorder data must deserialize here, because its configuration attributes are
            // read straight away with no null fallback.
            _recorderConnectionDetails = IntegrationSerializeHelper.DeserializeItem<IxdalinRecorderData>(_deviceInfo.ParentDevice.Attributes).DeviceConfigurationAttributes;

            _loggerOracle = new LoggingOracle(IxdalinPluginDescription.IntegrationName, IxdalinPluginDescription.HostInterface, _recorderConnectionDetails.LogVerbosity);
            _videoErrorControl = new Integration.Common.VideoErrorControl();
        }

        /// <summary>
        /// Shows the message on the error overlay over the video, then throws the same text. Lines
        /// after a call to it in the caller do not run.
        /// </summary>
        private void ThrowCustomError(string message)
        {
            _videoErrorControl.Show(message);

            throw new Exception(message);
        }

        /// <summary>
        /// Must run before the live, playback and PTZ commands, which use the control and the
        /// digital PTZ controller without null checks. It always returns true.
        /// </summary>
        public bool InitialiseUI(Control parentPanel, IViewerNotification notifier)
        {
            Console.WriteLine("IXDALIN INIT UI", _recorderConnectionDetails);

            _m_notifier = notifier;

            // The control is set up between BeginInit and the EndInit call at the end. Properties
            // and the mouse handler are applied in between and take effect once initialisation
            // ends.
            m_axCameo = new AxCameo();
            m_axCameo.BeginInit();
            parentPanel.Controls.Add(m_axCameo);
            m_axCameo.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.None));
            m_axCameo.Dock = System.Windows.Forms.DockStyle.Fill;

            //Add ixdalin SDK controls to video error control
            _videoErrorControl.Initialise(parentPanel);
            _loggerOracle.LogVideoViewerInitialised(_deviceInfo);

            // The label overlay is written only when the recorder settings give a non-blank camera
            // label.
            if (!string.IsNullOrWhiteSpace(_recorderConnectionDetails?.CameraLabel))
            {
                m_axCameo.TextOverlay.Text = _recorderConnectionDetails.CameraLabel;
                _loggerOracle.LogVideoViewerOverlaysConfigured(_deviceInfo);
            }

            m_axCameo.MouseAction += new _ICameoEvents_MouseActionEventHandler(cameo_MouseAction);
            ((System.ComponentModel.ISupportInitialize)(m_axCameo)).EndInit();

            // Created after EndInit so the digital zoom controller wraps a fully initialised
            // control.
            _digitalPtzController = new DigitalPtzController(m_axCameo);

            return true;
        }

        /// <summary>
        /// Button-down and button-up of mouse buttons 1 and 2 both raise NotifyClick, so one full
        /// click sends two notifications to the host.
        /// </summary>
        private void cameo_MouseAction(object sender, _ICameoEvents_MouseActionEvent e)
        {
            if (e.evt == MouseEventEnum.Mouse1Down || e.evt == MouseEventEnum.Mouse2Down)
            {
                _m_notifier.NotifyClick();
            }
            else if (e.evt == MouseEventEnum.Mouse1Up || e.evt == MouseEventEnum.Mouse2Up)
            {
                _m_notifier.NotifyClick();
            }
        }

        /// <summary>
        /// Instance shortcut that passes this viewer's device record, logger and connector to the
        /// static overload.
        /// </summary>
        private DeviceProxy CreateDeviceProxy(string hostname, string username, string password, string destination, string syntax, DeviceTypeEnum deviceType = DeviceTypeEnum.Unknown)
        {
            return CreateDeviceProxy(_deviceInfo, hostname, username, password, destination, syntax, _loggerOracle, _deviceConnector, deviceType);
        }

        /// <summary>
        /// Builds the device URL from the host, the destination as path and the URL-encoded
        /// credentials, then connects with the given syntax. A null proxy, or one that is Connected
        /// or Settled, is returned at once. Otherwise one retry is made over plain http, but only
        /// for an https URL without credentials. Any other failed proxy goes back to the caller
        /// unchanged.
        /// </summary>
        internal static DeviceProxy CreateDeviceProxy(InterfaceTypes.DeviceInfo deviceInfo, string hostname, string username, string password, string destination, string syntax, LoggingOracle loggerOracle, DeviceConnector deviceConnector, DeviceTypeEnum deviceType = DeviceTypeEnum.Unknown)
        {
            loggerOracle.WriteToLog(LogLevel.DEBUG, $"Attempting to connect to Ixdalin host {hostname}, Syntax {destination}");
            Trace.WriteLine($"Attempting to connect to Ixdalin host {hostname}, Syntax {destination},user:{username}");

            var hostURI = new Uri(hostname);

            if (hostURI == null)
            {
                throw new Exception($"Invalid Ixdalin host supplied {hostname}");
            }

            UriBuilder uriBuilder = new UriBuilder(hostURI)
            {
                Path = destination
            };

            string connectionSyntax = syntax;
            // A password is added only when a username is present. A password with a blank
            // username is dropped.
            if (!string.IsNullOrWhiteSpace(username))
            {
                uriBuilder.UserName = HttpUtility.UrlEncode(username);

                if (!string.IsNullOrWhiteSpace(password))
                {
                    uriBuilder.Password = HttpUtility.UrlEncode(password);
                }
            }

            loggerOracle.WriteToLog(LogLevel.DEBUG, $"Connecting {deviceInfo.Name} to host {uriBuilder.Host} with syntax {connectionSyntax}");

            // Try connecting
            string deviceUri = uriBuilder.Uri.ToString();
            DeviceProxy deviceProxy = deviceConnector.Connect(deviceUri, connectionSyntax);

            if (deviceProxy == null || deviceProxy.ConnectionState == ConnectResultEnum.Connected || deviceProxy.ConnectionState == ConnectResultEnum.Settled)
            {
                return deviceProxy;
            }

            // Check for certificate and http issue
            if (deviceUri.Contains("https://") && string.IsNullOrEmpty(uriBuilder.UserName) && string.IsNullOrEmpty(uriBuilder.Password))
            {
                deviceUri = deviceUri.Replace("https://", "http://");

                deviceProxy = deviceConnector.Connect(deviceUri, connectionSyntax); // Try connecting again on non https port
            }

            return deviceProxy;
        }

        private DeviceProxy ConnectDevice()
        {
            return ConnectDevice(_deviceInfo, _ixdalinCameraAttributes, _recorderConnectionDetails, _deviceConnector, _loggerOracle);
        }

        /// <summary>
        /// Chooses the playback host by precedence. A camera PlaybackHost wins and brings the
        /// camera's own playback credentials. Otherwise the recorder PlaybackHost is used with the
        /// recorder credentials. Otherwise the recorder server address, turned into a URI, is used.
        /// For example, with a blank camera PlaybackHost and a recorder PlaybackHost set, the
        /// recorder host and recorder login are used.
        /// </summary>
        internal static DeviceProxy ConnectDevice(InterfaceTypes.DeviceInfo deviceInfo, IxdalinCameraAttributes ixdalinCameraAttributes, RecorderConnectionDetails recorderConnectionDetails, DeviceConnector deviceConnector, LoggingOracle loggerOracle)
        {
            string host = IxdalinSDKManager.AddressToUri(recorderConnectionDetails.ServerAddress)?.ToString();
            string playbackUsername = recorderConnectionDetails.Username;
            string playbackPassword = recorderConnectionDetails.Password;

            if (!string.IsNullOrWhiteSpace(ixdalinCameraAttributes.PlaybackHost))
            {
                host = ixdalinCameraAttributes.PlaybackHost;
                playbackUsername = ixdalinCameraAttributes.PlaybackUsername;
                playbackPassword = ixdalinCameraAttributes.PlaybackPassword;
            }
            else if (!string.IsNullOrWhiteSpace(recorderConnectionDetails.PlaybackHost))
            {
                host = recorderConnectionDetails.PlaybackHost;
            }

            Trace.WriteLine($"Attempting to connect to Ixdalin host for {deviceInfo.Name}-{deviceInfo.ID} at host {host}, user: {playbackUsername}");

            // Always connects with the "vrm" syntax and the device type Device, to a fixed
            // read-command path on the chosen host.
            return CreateDeviceProxy(
                deviceInfo,
                host,
                playbackUsername,
                playbackPassword,
                "/rcp.xml?command=1&type=P_OCTET&direction=READ&num=1",
                "vrm",
                loggerOracle,
                deviceConnector,
                DeviceTypeEnum.Device
                );
        }

        /// <summary>
        /// Frame tick. In playback the frame's own UTC time is shown in local time. In live the
        /// wall clock is used, so the notifier always gets the displayed moment.
        /// </summary>
        private void device_Timer(Time64 time)
        {
            if (_streamMode == StreamMode.Playback)
            {
                _m_notifier.NotifyReceivedFrame(time.UTC.ToLocalTime());
                return;
            }

            _m_notifier.NotifyReceivedFrame(DateTime.Now);
        }

        /// <summary>
        /// Only the live proxy counts, and a null proxy gives false. Playback commands are refused
        /// while the live connection is down, even if a playback proxy exists.
        /// </summary>
        public bool IsConnected()
        {
            if (_deviceProxyLive?.ConnectionState == ConnectResultEnum.Connected ||
                _deviceProxyLive?.ConnectionState == ConnectResultEnum.Settled)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Teardown runs in order: stop digital PTZ, halt playback with speed 0, detach the stream,
        /// disconnect both proxies, then dispose the control. The null-conditional calls let it run
        /// whatever was set up before.
        /// </summary>
        public void DestroyConnection()
        {
            Trace.WriteLine("ENTERING DESTROY IXDALIN CONNECTION");

            _digitalPtzController?.Stop();
            _playbackController?.Play(0);
            m_cameo?.SetVideoStream(null);
            _deviceProxyLive?.Disconnect();
            _deviceProxyPlayback?.Disconnect();
            m_axCameo?.Dispose();
            _loggerOracle.LogVideoViewerDisconnected(_deviceInfo);

            Trace.WriteLine("DESTROYING IXDALIN CONNECTION END");
        }

        /// <summary>
        /// Error overlay and digital zoom are reset on every call, even when the method returns
        /// early. It does nothing more if already live, with no playback controller, or when not
        /// connected.
        /// </summary>
        public void SendLiveCommand()
        {
            _videoErrorControl.Hide();

            _digitalPtzController.ResetDigitalPTZ();

            if (_streamMode == StreamMode.Live || _playbackController == null || !IsConnected()) return;

            _loggerOracle.LogVideoViewerSwitchToLive(_deviceInfo);

            // Playback is stopped and the display detached before the live stream is attached.
            // Video inputs are indexed by the camera's logical number.
            _playbackController.Play(0);
            m_cameo.SetVideoStream(null);
            m_cameo.SetVideoStream(_deviceProxyLive.VideoInputs[_ixdalinCameraAttributes.LogicalNumber].Stream);

            // The VCA overlay is put back in browsing mode on each live switch when the recorder
            // settings ask for it.
            if (_recorderConnectionDetails.ShowVcaOverlay)
            {
                m_axCameo.VcaConfig.DisplayMode = VcaDisplayModes.Browsing;
            }

            _streamMode = StreamMode.Live;
        }

        /// <summary>
        /// Playback-only commands, except Clip, require a loaded media database; without one the
        /// error overlay shows and an exception is thrown. The request is stored before it is acted
        /// on, because the search idle callback replays it later.
        /// </summary>
        public void SendPlaybackCommand(AdvancedCCTVPlaybackControlRequest request)
        {
            // Process the send playback request only when it is in Connected or Settled (primary and secondary) mode as with Unknown state
            if (_playbackController == null || !IsConnected()) return;

            // SDK calls must run on the control's UI thread. Calls from other threads are
            // marshalled there with Invoke and then return, and the connection check has already
            // run on the calling thread.
            if (m_axCameo.InvokeRequired)
            {
                m_axCameo.Invoke(new MethodInvoker(delegate { SendPlaybackCommand(request); }));
                return;
            }

            _videoErrorControl.Hide();

            _loggerOracle.LogVideoViewerPlaybackCommand(_deviceInfo, request.PlaybackCommand);
            m_playbackCommand = request;

            // Clip only tells the host that the playback mode changed. It does not reach the media
            // database check or the playback controller.
            if (request.PlaybackCommand == InterfaceTypes.PlaybackCommand.Clip)
            {
                SendClipCommand();
                return;
            }

            if (_mediaDatabase == null)
            {
                ThrowCustomError($"MediaDatabase is null. Camera {_deviceInfo.Name} may not have footage at the requested time");
            }

            // If just set time, or in live mode
            if (_streamMode
                                       != StreamMode.Playback ||
                request.SetTime != DateTimeOffset.MinValue)
            {
                _digitalPtzController.ResetDigitalPTZ();

                _loggerOracle.LogVideoViewerPlaybackTime(_deviceInfo, request.SetTime);

                _streamMode = StreamMode.Playback;
                Initialise_PlaybackSearch();
            }

            switch (request.PlaybackCommand)
            {
                case InterfaceTypes.PlaybackCommand.None:
                    //Do nothing
                    break;
                case InterfaceTypes.PlaybackCommand.Play:
                    // Speed is PlaySpeed times 100: speed 2 gives Play(200) and -0.5 gives
                    // Play(-50). A zero speed falls back to each command's default: 100, 500, -100
                    // or -500, the same as speeds 1, 5, -1 and -5.
                    _playbackController.Play(request.PlaySpeed != 0 ? (int)(request.PlaySpeed * 100) : MAX_TRACK_SEARCH_TIME_MS);
                    break;
                case InterfaceTypes.PlaybackCommand.PlayForward:
                    _playbackController.Play(request.PlaySpeed != 0 ? (int)(request.PlaySpeed * 100) : 500);
                    break;
                case InterfaceTypes.PlaybackCommand.PlayRewind:
                    _playbackController.Play(request.PlaySpeed != 0 ? (int)(request.PlaySpeed * 100) : -100);
                    break;
                case InterfaceTypes.PlaybackCommand.PlayBackward:
                    _playbackController.Play(request.PlaySpeed != 0 ? (int)(request.PlaySpeed * 100) : -500);
                    break;
                case InterfaceTypes.PlaybackCommand.Pause:
                // GoLive only halts playback here. Switching the display to live is done by
                // SendLiveCommand.
                case InterfaceTypes.PlaybackCommand.GoLive:
                    _playbackController.Play(0);
                    break;
                // Steps pause playback first, then move one step forward or back.
                case InterfaceTypes.PlaybackCommand.StepForward:
                    _playbackController.Play(0);
                    _playbackController.Step(null, 1);
                    break;
                case InterfaceTypes.PlaybackCommand.StepBackward:
                    _playbackController.Play(0);
                    _playbackController.Step(null, -1);
                    break;
                default:
                    throw new Exception($"Unknown playback command {request.PlaybackCommand} for device {_deviceInfo.Name}");
            }
        }

        /// <summary>
        /// Runs on the UI thread. It stops any search still running, then attaches the chosen
        /// track's video stream and seeks to the stored request's time converted to UTC. A missing
        /// track, media session or video stream shows the error overlay and throws.
        /// </summary>
        private void Initialise_PlaybackTrack()
        {
            if (m_axCameo.InvokeRequired)
            {
                m_axCameo.Invoke(new MethodInvoker(delegate { Initialise_PlaybackTrack(); }));
                return;
            }

            if (_playbackSearchSession != null && !_playbackSearchSession.IsComplete)
            {
                _playbackSearchSession.Stop();
            }

            if (_eventTrack == null)
            {
                ThrowCustomError($"Track had not been received yet for device {_deviceInfo.Name}");
            }

            _loggerOracle.WriteToLog(LogLevel.DEBUG, $"Attempting to play track for {_deviceInfo.Name}: {_eventTrack.TrackID} - {_eventTrack.Name} - {_eventTrack.SourceURL}");

            MediaSession mediaSession = _eventTrack.GetMediaSession(_playbackController);

            if (mediaSession == null)
            {
                ThrowCustomError($"Track {_eventTrack.TrackID} need to be DESTROYED. An error has occurred when playing track. Camera: {_deviceInfo.Name}");
            }

            DataStream dataStream = mediaSession.GetVideoStream();

            if (dataStream == null)
            {
                ThrowCustomError($"Track {_eventTrack.TrackID} need to be DESTROYED. An error has occurred when playing track. Camera: {_deviceInfo.Name}");
            }

            m_cameo.SetVideoStream(dataStream);
            _loggerOracle.LogVideoViewerPlaybackTime(_deviceInfo, m_playbackCommand.SetTime);

            Time64Class time64 = new Time64Class
            {
                UTC = m_playbackCommand.SetTime.ToUniversalTime()
            };

            _playbackController.Seek(time64);

            if (_recorderConnectionDetails.ShowVcaOverlay)
            {
                m_axCameo.VcaConfig.DisplayMode = VcaDisplayModes.Browsing;
            }
        }

        /// <summary>
        /// Database callback handler. It keeps a track only if it matches this camera.
        /// </summary>
        private void SetTrackCallback(Track track, bool set_pb)
        {
            Track eventTrack = FindMatchingTrack(track, set_pb, _deviceInfo, _ixdalinCameraAttributes, _loggerOracle);

            if (eventTrack != null)
            {
                AddTrackToJoin(eventTrack);
            }
        }

        /// <summary>
        /// Match rules: a nonzero configured TrackId accepts only that exact ID and nothing else.
        /// With no TrackId, a track matches when set_pb is true and its source ID equals the
        /// logical number. It also matches when its source URL host equals the camera's network
        /// address host and the source ID matches, or when its name contains the device name.
        /// Exceptions are logged and give null.
        /// </summary>
        internal static Track FindMatchingTrack(Track track, bool set_pb, InterfaceTypes.DeviceInfo deviceInfo, IxdalinCameraAttributes ixdalinCameraAttributes, LoggingOracle loggerOracle)
        {
            try
            {
                loggerOracle.WriteToLog(LogLevel.DEBUG, $"Received database callback for '{deviceInfo.Name}', TRACK {track.TrackID}, {track.Name} {track.SourceURL}");

                var recorderUri = new UriBuilder(track.SourceURL);

                if (track == null)
                {
                    return null;
                }

                // For example, with TrackId 12, track 12 matches and track 13 returns null even if
                // its name or source would otherwise match.
                if (ixdalinCameraAttributes.TrackId != 0)
                {
                    if (track.TrackID == ixdalinCameraAttributes.TrackId)
                    {
                        return track;
                    }
                }
                else
                {
                    if (set_pb)
                    {
                        if (track.SourceID == ixdalinCameraAttributes.LogicalNumber)
                        {
                            return track;
                        }
                    }

                    if(recorderUri.Host == IxdalinSDKManager.AddressToUri(ixdalinCameraAttributes.NetworkAddress)?.Host)
                    {
                        if (track.SourceID == ixdalinCameraAttributes.LogicalNumber)
                        {
                            return track;
                        }
                    }

                    if (track.Name.Contains(deviceInfo.Name))
                    {
                        return track;
                    }

                }

                return null;
            }
            catch (Exception ex)
            {
                loggerOracle.WriteExceptionToLog($"Exception occurred during track validation for Media DB {track?.TrackID} for camera {deviceInfo.Name}", ex);
            }

            return null;
        }

        /// <summary>
        /// Among matching tracks the lowest TrackID wins. Tracks 7 then 3 leave 3, and a later
        /// track 5 still leaves 3.
        /// </summary>
        private void AddTrackToJoin(Track track)
        {
            _loggerOracle.WriteToLog(LogLevel.DEBUG, $"Set database callback for '{_deviceInfo.Name}', TRACK {track.TrackID}, {track.Name} {track.SourceURL}");

            if (_eventTrack == null || _eventTrack.TrackID > track.TrackID)
            {
                _eventTrack = track;
            }
        }

        /// <summary>
        /// Once progress reaches 100, the track is attached and seeked, the stored request's time
        /// is cleared and the request is sent again. The replay then skips the search step and only
        /// applies the play, pause or step command. Errors are logged rather than thrown, because
        /// this runs from an SDK callback.
        /// </summary>
        private void mediaDB_SearchIdleCallback(int progress, SearchSession searchSession)
        {
            try
            {
                if (progress >= MAX_TRACK_SEARCH_TIME_MS)
                {
                    Initialise_PlaybackTrack();
                    m_playbackCommand.SetTime = DateTime.MinValue;
                    SendPlaybackCommand(m_playbackCommand);
                }
            }
            catch (Exception ex)
            {
                _loggerOracle.WriteExceptionToLog($"Exception in mediaDB_SearchIdleCallback {_deviceInfo.Name}", ex);
            }
        }

        /// <summary>
        /// Seeks to the time and then plays or stays still, depending on startPlayback.
        /// </summary>
        public void GotoPlaybackTime(DateTime time, bool startPlayback)
        {
            AdvancedCCTVPlaybackControlRequest request = new AdvancedCCTVPlaybackControlRequest();

            request.PlaybackCommand = startPlayback ? InterfaceTypes.PlaybackCommand.Play : InterfaceTypes.PlaybackCommand.None;
            request.SetTime = time;

            SendPlaybackCommand(request);
        }

        /// <summary>
        /// Command without a time. In live mode it still starts a playback search.
        /// </summary>
        public void SendPlaybackCommand(InterfaceTypes.PlaybackCommand command)
        {
            AdvancedCCTVPlaybackControlRequest request = new AdvancedCCTVPlaybackControlRequest();

            request.PlaybackCommand = command;

            SendPlaybackCommand(request);
        }

        /// <summary>
        /// Reports the last stored command, or None before any playback request.
        /// </summary>
        public InterfaceTypes.PlaybackCommand GetPlaybackMode()
        {
            var request = m_playbackCommand;

            return request?.PlaybackCommand ?? InterfaceTypes.PlaybackCommand.None;
        }

        /// <summary>
        /// Export uses a fresh exporter on each call and does not use this viewer's connection.
        /// </summary>
        public ExportCCTVFootageResult Export(ExportCCTVFootageRequest request)
        {
            return new IxdalinFootageExporter().ExportVideo(request, _loggerOracle);
        }

        /// <summary>
        /// Commands are ignored while not connected. In playback, or when the camera is not
        /// controllable, commands the digital zoom supports are applied to the image. Everything
        /// else goes to the camera controller.
        /// </summary>
        public void SendPTZCommand(AdvancedCCTVPtzControlRequest request)
        {
            if (!IsConnected()) return;

            _loggerOracle.LogVideoViewerPtzCommand(_deviceInfo, request);

            // Process the send request only when it is in Connected or Settled (primary and secondary) mode

            if (_streamMode == StreamMode.Playback || !_deviceCapabilities.PtzControlEnabled)
            {
                if (_digitalPtzController.IsSupportedCommand(request.PtzCommand))
                {
                    _digitalPtzController.DigitalPtzCommand(request.PtzCommand, request.Start ? 1 : 0);
                    return;
                }
            }

            IxdalinPTZController.SendPTZCommand(_loggerOracle, request, _cameraController);
        }

        /// <summary>
        /// A nonzero argument means start and zero means stop.
        /// </summary>
        public void SendPtzCommand(InterfaceTypes.PtzCommand command, int argument)
        {
            SendPTZCommand(new AdvancedCCTVPtzControlRequest(_deviceInfo, command, argument != 0));
        }

        /// <summary>
        /// The preset number is sent as its text form.
        /// </summary>
        public void GotoPtzPreset(int preset)
        {
            SendPTZCommand(new AdvancedCCTVPtzControlRequest(_deviceInfo, preset.ToString()));
        }

        /// <summary>
        /// Audio is set up lazily on the first audio command. On, Off and volume need the audio
        /// input, and MicOn needs both source and output. A missing piece is logged as a warning
        /// and the command is dropped.
        /// </summary>
        public void SendAudioCommand(InterfaceTypes.AudioCommand command, int argument)
        {
            _loggerOracle.LogVideoViewerAudioCommand(_deviceInfo, command, argument);

            if (!_audioInitialised)
            {
                Initialise_PlaybackAudio();
            }


            switch (command)
            {
                case InterfaceTypes.AudioCommand.On:

                    if (_audioInput == null)
                    {
                        _loggerOracle.WriteToLog(LogLevel.WARN, $"_audioInput is null for device {_deviceInfo.Name}");
                        return;
                    }

                    _audioReceiver.AddStream(_audioInput.Stream);
                    break;
                case InterfaceTypes.AudioCommand.Off:

                    if (_audioInput == null)
                    {
                        _loggerOracle.WriteToLog(LogLevel.WARN, $"_audioInput is null for device {_deviceInfo.Name}");
                        return;
                    }

                    _audioReceiver.RemoveStream(_audioInput);
                    break;
                case InterfaceTypes.AudioCommand.VolumeSetAbsolute:
                    SetVolume(argument);
                    break;
                case InterfaceTypes.AudioCommand.VolumeIncrease:
                    // Volume steps are 5, clamped by ChangeVolume.
                    ChangeVolume(5);
                    break;
                case InterfaceTypes.AudioCommand.VolumeDescrease:
                    ChangeVolume(-5);
                    break;
                case InterfaceTypes.AudioCommand.MicOn:
                    if (_audioSource == null || _audioOutput == null)
                    {
                        _loggerOracle.WriteToLog(LogLevel.WARN, $"_audioSource is null for device {_deviceInfo.Name}");
                        return;
                    }

                    // Argument 1 enables capture on input 0 and any other value disables it.
                    _audioSource.EnableInput(0, argument == 1);
                    break;
                default:
                    throw new Exception($"Unknown audio command {command} for device {_deviceInfo.Name}");
            }
        }

        /// <summary>
        /// Channels are picked by logical number. Inputs or outputs whose count is below that
        /// number are logged and left null. The current stream volume seeds _volume, and local
        /// capture device 0 is routed to the output stream.
        /// </summary>
        private void Initialise_PlaybackAudio()
        {
            _loggerOracle.LogVideoViewerAudioControlInitialising(_deviceInfo);

            if (_deviceProxyLive.AudioInputs == null || ((IAudioInputs)_deviceProxyLive.AudioInputs).Count < _ixdalinCameraAttributes.LogicalNumber)
            {
                _loggerOracle.WriteToLog(LogLevel.WARN, $"Invalid audio inputs for device {_deviceInfo.Name}, input {_ixdalinCameraAttributes.LogicalNumber}");
            }
            else
            {
                _audioInput = ((IAudioInputs)_deviceProxyLive.AudioInputs)[_ixdalinCameraAttributes.LogicalNumber];
            }

            if (_deviceProxyLive.AudioOutputs == null || ((IAudioOutputs)_deviceProxyLive.AudioOutputs).Count < _ixdalinCameraAttributes.LogicalNumber)
            {
                _loggerOracle.WriteToLog(LogLevel.WARN, $"Invalid audio outputs for device {_deviceInfo.Name}, output {_ixdalinCameraAttributes.LogicalNumber}");
            }
            else
            {
                _audioOutput = ((IAudioOutputs)_deviceProxyLive.AudioOutputs)[_ixdalinCameraAttributes.LogicalNumber];
            }

            if (_audioInput != null)
            {
                _volume = _audioInput.Stream.Volume;
            }

            _audioReceiver = new Ixdalin.VideoSDK.AudioLib.AudioReceiverClass();
            _audioSource = new Ixdalin.VideoSDK.AudioLib.AudioSourceClass();
            _audioSource.SelectDevice(0);

            // A failure to route the microphone stream is logged, and setup still completes.
            try
            {
                _audioOutput.SetStream(_audioSource.Stream);
            }
            catch (Exception exception)
            {
                _loggerOracle.WriteExceptionToLog($"Error when setting stream {_deviceInfo.Name}", exception);
            }

            _audioInitialised = true;
        }

        /// <summary>
        /// Moves the volume by the step and clamps it to 0..100. For example, 98+5 gives 103, which
        /// is set as 100. At 100 a further increase does nothing. 3-5 gives -2, which is set as 0,
        /// and at 0 a decrease does nothing.
        /// </summary>
        private void ChangeVolume(int volumeChange)
        {
            if (_audioInput == null)
            {
                _loggerOracle.WriteToLog(LogLevel.WARN, $"_audioInput is null for device {_deviceInfo.Name}");
                return;
            }

            int targetVolume = _volume + volumeChange;

            if (targetVolume <= 0)
            {
                if (_volume == 0)
                {
                    return;
                }

                targetVolume = 0;
            }
            else if (targetVolume >= MAX_TRACK_SEARCH_TIME_MS)
            {
                if (_volume == MAX_TRACK_SEARCH_TIME_MS)
                {
                    return;
                }

                targetVolume = MAX_TRACK_SEARCH_TIME_MS;
            }

            SetVolume(targetVolume);
        }

        /// <summary>
        /// Applies the value to the stream without a range check, so an absolute volume from the
        /// host is passed as given.
        /// </summary>
        private void SetVolume(int targetVolume)
        {
            if (_audioInput == null)
            {
                _loggerOracle.WriteToLog(LogLevel.WARN, $"_audioInput is null for device {_deviceInfo.Name}");
                return;
            }

            _audioInput.Stream.Volume = targetVolume;
            _volume = targetVolume;


            _loggerOracle.LogVideoViewerAudioVolumeUpdated(_deviceInfo, _volume);
        }

        /// <summary>
        /// Builds a fixed set of supported commands. Only PtzControlEnabled depends on the camera,
        /// and it is false when there is no camera controller. The result replaces the cached
        /// capabilities.
        /// </summary>
        private void UpdateCapabilities()
        {
            DeviceCapabilities capabilities = new DeviceCapabilities();
            capabilities.PtzPresetDetails_Read = new List<PtzPresetDetails>(); ;
            capabilities.PtzPresetDetails_Write = new List<PtzPresetDetails>(); ;
            capabilities.AudioCommandsSupported = InterfaceTypes.AudioCommand.On | InterfaceTypes.AudioCommand.Off | InterfaceTypes.AudioCommand.VolumeIncrease | InterfaceTypes.AudioCommand.VolumeDescrease | InterfaceTypes.AudioCommand.VolumeSetAbsolute | InterfaceTypes.AudioCommand.MicOn;
            capabilities.ExportCommandsSupported = InterfaceTypes.ExportCommand.ExportVideo;
            capabilities.PlaybackCommandsSupported = InterfaceTypes.PlaybackCommand.Play | InterfaceTypes.PlaybackCommand.PlayForward | InterfaceTypes.PlaybackCommand.PlayRewind | InterfaceTypes.PlaybackCommand.Pause |
                                                     InterfaceTypes.PlaybackCommand.PlayBackward | InterfaceTypes.PlaybackCommand.StepForward | InterfaceTypes.PlaybackCommand.StepBackward | InterfaceTypes.PlaybackCommand.GoLive |
                                                     InterfaceTypes.PlaybackCommand.Clip;
            // These speeds become Play values through the times-100 rule. For example, 32 gives
            // 3200 and -0.5 gives -50.
            capabilities.PlaybackSpeedsSupported_read = new List<double>() { -32, -16, -8, -4, -2, -1, -0.5, 0, 0.5, 1, 2, 4, 8, 16, 32 };

            capabilities.PtzCommandsSupported = InterfaceTypes.PtzCommand.All;
            capabilities.PtzControlEnabled = _cameraController?.IsControllable ?? false;

            _deviceCapabilities = capabilities;
        }

        /// <summary>
        /// Gets the device capabilities for read and write, both ptz preset and audio fields initialised to empty and default values.
        /// </summary>
        /// <param name="deviceInfo">Specific device required.</param>
        /// <returns>Class with all default commands/types supported.</returns>
        public DeviceCapabilities GetDeviceCapabilities(InterfaceTypes.DeviceInfo deviceInfo)
        {
            // The deviceInfo argument is ignored. This returns the cached capabilities, which are
            // null until UpdateCapabilities has run.
            return _deviceCapabilities;
        }

        private void SendClipCommand()
        {
            _m_notifier?.NotifyPlaybackModeChange();
        }

        /// <summary>
        /// Track-found callback from the database search. The stored flag decides whether a
        /// source-ID-only match is allowed.
        /// </summary>
        private void SearchTypeDurationCallback(SearchTypeEnum searcheType, Track track, SearchSession searchSession)
        {
            SetTrackCallback(track, _pb_setTrackDatabaseCallback);
        }
    }
}
