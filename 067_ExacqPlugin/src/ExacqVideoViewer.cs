using Integration.Common;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using ExacqPlugin.PluginDescription;

namespace ExacqPlugin
{
    /// <summary>
    /// This is the viewer for a single camera. It joins a SOAP session and an embedded native
    /// player, and drives live, stored and PTZ control through them.
    /// </summary>
    public class ExacqVideoViewer : ICCTVVideoViewer, IDeviceViewer, IDeviceConnection, ICCTVPlaybackControl, ICCTVPtzControl
    {
        #region Private Fields

        private LoggingOracle _log;
        private StreamMode _previousStream;
        private nint _videoViewerPanelHandle = IntPtr.Zero;
        private nint _soapHandle = IntPtr.Zero;
        private IViewerNotification _notifier;
        private DeviceInfo _deviceInfo;
        private ExacqRecorderData _recorderData;
        private uint _cameraIndex;
        private Panel _viewerPanel;
        private VideoErrorControl _errorPanel;
        private DigitalPtzController ptzController;

        private EVAPI_CallbackExDelegate callbackDelieget;
        private bool firstConnect;
        private bool _completed;
        /// <summary>
        /// _timeChange starts as true, so the first playback command always performs a seek.
        /// </summary>
        private DateTime _playbackDateTime = DateTime.Now;
        private bool _timeChange = true;

        private PlaybackCommand _playMode = PlaybackCommand.StopAndDisconnect;

        #endregion Private Fields

        #region Public Constructors

        public ExacqVideoViewer(DeviceInfo deviceInfo)
        {
            _deviceInfo = deviceInfo;
            // The recorder settings are stored serialized on the camera's recorder. The same string
            // is also passed to EVAPI_Open.
            _recorderData = IntegrationSerializeHelper.DeserializeItem<ExacqRecorderData>(deviceInfo.ParentDevice.Attributes);
            // The camera's id (the recorder's camera id, set by the child refresh) is used as the
            // camera index on the recorder.
            _cameraIndex = Convert.ToUInt32(deviceInfo.Id);
            _log = new LoggingOracle(ExacqPluginDescription.IntegrationName, ExacqPluginDescription.HostInterface, _recorderData.LogVerbosity);
            _errorPanel = new VideoErrorControl();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// The message is shown in the error panel and then thrown. Callers do not continue past a
        /// displayed error.
        /// </summary>
        void DisplayError(string message)
        {
            _errorPanel.Show(message);
            throw new Exception(message);
        }

        #endregion Private Methods

        #region Public Methods

        #region Interface Overrides

        public bool InitialiseUI(Control parentPanel, IViewerNotification notifier)
        {
            _log.Debug("Intializing UI");
            _notifier = notifier;
            _viewerPanel = new Panel();
            _viewerPanel.Anchor = AnchorStyles.None;
            _viewerPanel.Dock = DockStyle.Fill;
            parentPanel.Controls.Add(_viewerPanel);
            _errorPanel.Initialise(_viewerPanel);
            _log.Debug("Video Viewer Control {0} Initialized", _deviceInfo);

            _viewerPanel.Resize += ResizeVideo;
            _viewerPanel.Click += ClickView;
            _viewerPanel.DoubleClick += DoubleClickView;
            // The digital PTZ controller works on the viewer panel. It must exist before any live,
            // playback or PTZ command, because all of these use it.
            ptzController = new DigitalPtzController(_viewerPanel);
            return true;
        }

        private void ResizeVideo(object sender, EventArgs e)
        {
            // The native player window is kept at the panel's position and size whenever the panel
            // changes.
            NativeMethods.SetWindowPos(_videoViewerPanelHandle, IntPtr.Zero, _viewerPanel.Left, _viewerPanel.Top, _viewerPanel.Width, _viewerPanel.Height , NativeMethods.SetWindowPosFlags.SWP_SHOWWINDOW);
        }

        private void DoubleClickView(object sender, EventArgs e)
        {
            _notifier.NotifyDoubleClick();
        }

        private void ClickView(object sender, EventArgs e)
        {
            _notifier.NotifyClick();
        }

        public bool Connect(bool wait)
        {
            _soapHandle = EVSoapWrapper.EVAPI_Open(_log, _deviceInfo.ParentDevice.Attributes, _recorderData);
            _log.Debug("Successfully Opened SOAP connection to " + _deviceInfo);
            // The delegate is kept in a field so the garbage collector cannot reclaim it while
            // native code still holds the callback pointer. A delegate held only in a local could
            // be collected while the native side still calls it.
            callbackDelieget = Callback;
            _ = NativeMethods.EVAPI_SetCallback(_soapHandle, callbackDelieget, _soapHandle);
            // The native player is created as a child of the panel's window handle. The panel must
            // therefore already exist, so InitialiseUI has to run before Connect.
            _videoViewerPanelHandle = NativeMethods.EVAPI_CreatePlayer(_soapHandle, _viewerPanel.Handle, 30583);
            _log.Debug("Successfully Created Viewer Control to " + _deviceInfo);
            // A zero handle means the player could not be created. DisplayError throws here, so
            // the false return below is reached only if this check is passed.
            if (_videoViewerPanelHandle == IntPtr.Zero)
            {
                DisplayError(LanguageHelper.GetString(LanguageID.ID_1101));
            }
            // The player is sized to the panel straight away, rather than waiting for the first
            // Resize event.
            ResizeVideo(null, null);
            return _videoViewerPanelHandle != IntPtr.Zero;
        }

        public bool IsConnected()
        {
            // A viewer counts as connected only when both the SOAP session and the player handle
            // are non-zero.
            return _soapHandle == IntPtr.Zero ? false : _videoViewerPanelHandle != IntPtr.Zero;
        }

        public void DestroyConnection()
        {
                ptzController.Stop();
                _log.Debug(_deviceInfo + " Viewer Connection Destroyed");
        }
        [HandleProcessCorruptedStateExceptions]
        public void SendLiveCommand()
        {
            _errorPanel.Hide();
            ptzController.ResetDigitalPTZ();
            // Switching is skipped when the stream is already live. The digital PTZ state is still
            // reset.
            if (_previousStream != StreamMode.Meta && IsConnected())
            {
                _log.Debug("{0} Switching to live video", _deviceInfo);

                int result = EvWrapper.EV_SetStream(_soapHandle, _cameraIndex, 1);
                // The video area is set to refresh itself, with 1000 passed as the interval.
                _ = EvWrapper.EV_VideoAreaAutoUpdate(_soapHandle, 1000);
                _previousStream = StreamMode.Meta;
                _log.Info(LanguageHelper.GetString(LanguageID.ID_1206));
            }
        }
        /// <summary>
        /// This is called from native code for player events. Stored-video playback runs in two
        /// steps. First a SearchResponse starts play at speed 0 and sets _completed. Then the next
        /// StoredVideo event applies the pending _playMode once and clears the flag. Exceptions are
        /// caught here so none escape back into the native caller. The return value is always 0.
        /// </summary>
        int Callback(EVAPI_ParamType cb, nint connectionHandle, EVAPI_Payload payload, uint length, nint handle)
        {
            switch (cb)
            {
                case EVAPI_ParamType.Display:
                    _notifier.NotifyReceivedFrame(FromUnixEpochTime((int)payload.time).ToLocalTime());
                    break;
                case EVAPI_ParamType.LiveVideo:
                    _notifier.NotifyReceivedFrame(FromUnixEpochTime((int)payload.time).ToLocalTime());
                    break;
                case EVAPI_ParamType.StoredVideo:
                    if (_completed)
                    {
                        try
                        {
                            SendPlaybackCommandHelper(_playMode);
                            _completed = false;
                        }
                        catch (System.Exception e)
                        {
                            _log.WriteExceptionToLog(LanguageHelper.GetString(LanguageID.ID_1225), e);
                        }
                    }
                    break;
                // This fires after the range search started in SendPlaybackCommand. Play starts
                // paused, at speed 0, and the requested speed is applied on the next StoredVideo
                // event.
                case EVAPI_ParamType.SearchResponse:
                    if ((int)connectionHandle != 0)
                    {
                        var result = NativeMethods.EVAPI_PlayStart(_soapHandle, 0);
                        _completed = true;
                    }
                    break;
                case EVAPI_ParamType.SoftTrigger:
                    break;
                case EVAPI_ParamType.InputTrigger:
                    break;
                default:
                    break;
            }
            return 0;
        }
        public void GotoPlaybackTime(DateTime time, bool startPlayback)
        {
            // This only records the target time and marks a pending seek. The seek runs on the
            // next playback command, immediately if startPlayback is true.
            _playbackDateTime = time;
            _timeChange = true;
            if (startPlayback)
            {
                SendPlaybackCommand(PlaybackCommand.Play);
            }
        }

        public void SendPlaybackCommand(PlaybackCommand command)
        {
            _errorPanel.Hide();

            _log.Debug("{0} Playback command {1}", _deviceInfo, command);
            _playMode = command;
            // StopAndDisconnect is handled before any seek logic. It releases the digital PTZ
            // controller and sends nothing to the recorder.
            if (command == PlaybackCommand.StopAndDisconnect)
            {
                DestroyConnection();
                return;
            }
            //seek if the time is changed and the viewer will working with anyother play command.
            if (_previousStream != StreamMode.Stored || _timeChange)
            {
                ptzController.ResetDigitalPTZ();
                _log.Debug("{0} Seeking to {1}", _deviceInfo, _playbackDateTime);
                int result1 = EvWrapper.EV_SetStream(_soapHandle, _cameraIndex, 0);
                int searchBegin = 0;
                int searchEnd = 0;
                int result = EvWrapper.EV_StoredVideoSearchRange(_soapHandle, _cameraIndex, ref searchBegin, ref searchEnd);
                // The search window runs from the requested time to one hour later. For example,
                // 10:00 local time searches 10:00 to 11:00, both converted to UTC epoch seconds.
                searchBegin = ToUnixEpochTime(_playbackDateTime);
                searchEnd = ToUnixEpochTime(_playbackDateTime.AddHours(1));
                int result3 = EvWrapper.EV_StoredVideoSearchRange(_soapHandle, _cameraIndex, ref searchBegin, ref searchEnd);
                // These flags are cleared only after the search has been issued. Later commands at
                // the same time then go straight to the speed change.
                _timeChange = false;
                _previousStream = StreamMode.Stored;
            }
            else
            {
                SendPlaybackCommandHelper(command);
            }
        }

        private void SendPlaybackCommandHelper(PlaybackCommand command)
        {
            int speed = 0;
            switch (command)
            {
                case PlaybackCommand.FastForward:
                    speed = 200;
                    break;
                case PlaybackCommand.Play:
                    speed = 100;
                    break;
                case PlaybackCommand.PlayReverse:
                    speed = -100;
                    break;
                case PlaybackCommand.Rewind:
                    speed = -200;
                    break;
                case PlaybackCommand.Pause:
                case PlaybackCommand.Stop:
                    speed = 0;
                    break;
                default:
                    throw new Exception(string.Format(LanguageHelper.GetString(LanguageID.ID_1282), command, _deviceInfo));
            }

            int result = NativeMethods.EVAPI_PlayStart(_soapHandle, speed);
        }

        public PlaybackCommand GetPlaybackMode()
        {
            return PlaybackCommand.None;
        }

        public void SendPtzCommand(PtzCommand command, int argument)
        {
            _log.Debug("{0} PTZ command {1} {2}", _deviceInfo, command, argument);
            // Digital PTZ is used while stored video is showing, or when the client stream option
            // reports 0. Otherwise commands go to the physical camera.
            if (_previousStream == StreamMode.Stored || EvWrapper.EV_ClientStreamOption(_soapHandle, _cameraIndex) == 0)
            {
                ptzController.DigitalPtzCommand(command, argument);
                return;
            }

            // Host, encoder, device, buttons and telemetry are sent once, before the first
            // physical PTZ command on this viewer.
            if (!firstConnect)
            {
                SetDevice();
            }

            // An argument of 0 means stop, so every axis is sent 0. Any other value moves one step
            // in the command's direction, and the magnitude is ignored.
            bool isFirst = argument == 0;

            switch (command)
            {
                case PtzCommand.Left:
                    int result = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, isFirst ? 0 : -1, 0);
                    break;

                case PtzCommand.Right:

                    int result1 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, isFirst ? 0 : 1, 0);
                    break;
                case PtzCommand.Up:
                    int result2 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, 0, isFirst ? 0 : 1);
                    break;
                case PtzCommand.Down:
                    int result4 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, 0, isFirst ? 0 : -1);
                    break;
                // Diagonals are sent as two separate calls, horizontal first and then vertical.
                case PtzCommand.NorthEast:
                    int resultP4 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, isFirst ? 0 : 1, 0);
                    int result5 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, 0, isFirst ? 0 : 1);
                    break;
                case PtzCommand.NorthWest:
                    int resultP5 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, isFirst ? 0 : -1, 0);
                    int result6 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, 0, isFirst ? 0 : 1);
                    break;
                case PtzCommand.SouthEast:
                    int resultP6 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, isFirst ? 0 : 1, 0);
                    int result7 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, 0, isFirst ? 0 : -1);
                    break;
                case PtzCommand.SouthWest:
                    int resultP7 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, isFirst ? 0 : -1, 0);
                    int result8 = EvWrapper.EV_VideoAreaPtz(_soapHandle, _cameraIndex, 0, isFirst ? 0 : -1);
                    break;
                case PtzCommand.ZoomIn:
                    int resultP8 = EvWrapper.EV_VideoAreaZoom(_soapHandle, _cameraIndex, isFirst ? 0 : 1);
                    break;
                case PtzCommand.ZoomOut:
                    int resultP9 = EvWrapper.EV_VideoAreaZoom(_soapHandle, _cameraIndex, isFirst ? 0 : -1);
                    break;
                case PtzCommand.BrarozoOpen:
                    int resultP10 = EvWrapper.EV_VideoAreaBrarozo(_soapHandle, _cameraIndex, isFirst ? 0 : 1);
                    break;
                case PtzCommand.BrarozoClose:
                    int resultP11 = EvWrapper.EV_VideoAreaBrarozo(_soapHandle, _cameraIndex, isFirst ? 0 : -1);
                    break;
                case PtzCommand.FocusFar:
                    int resultP12 = EvWrapper.EV_VideoAreaFocus(_soapHandle, _cameraIndex, isFirst ? 0 : 1);
                    break;
                case PtzCommand.FocusNear:
                    int resultP13 = EvWrapper.EV_VideoAreaFocus(_soapHandle, _cameraIndex, isFirst ? 0 : -1);
                    break;
                default:
                    throw new Exception(string.Format(LanguageHelper.GetString(LanguageID.ID_1405), command, _deviceInfo));
            }
        }

        public void GotoPtzPreset(int preset)
        {
            _log.Debug("{0} Goto preset {1}", _deviceInfo, preset);
            // A return value of 0 from the recorder is treated as success and is only logged.
            if (EvWrapper.EV_DigitalPtzSetView(_soapHandle, _cameraIndex, (uint)preset) == 0)
            {
                _log.Debug("{0} Preset {1} selected", _deviceInfo, preset);
            }
        }

        private void SetDevice()
        {
            EvWrapper.EV_SetHost(_soapHandle, _cameraIndex, _recorderData.Address);
            int resultD = EvWrapper.EV_SetEncoder(_soapHandle, _cameraIndex, _recorderData.Encoder);
            EvWrapper.EV_SetDevice(_soapHandle, _cameraIndex, _recorderData.Device);
            int resultD3 = EvWrapper.EV_SetButtons(_soapHandle, _cameraIndex, _recorderData.Buttons);
            int resultD4 = EvWrapper.EV_SetPtzTelemetry(_soapHandle, _cameraIndex, _recorderData.PtzTelemetry);
            firstConnect = true;
        }
        #endregion Interface Overrides

        /// <summary>
        /// The time is converted to UTC before subtracting the epoch. For example, 1970-01-02 00:00
        /// UTC gives 86400. Convert.ToInt32 rounds fractional seconds and throws OverflowException
        /// for times outside the Int32 range.
        /// </summary>
        public static int ToUnixEpochTime(DateTime dateTime)
        {
            return Convert.ToInt32(
                (dateTime.ToUniversalTime() - new DateTime(1970, 1, 1)
                    ).TotalSeconds);
        }

        /// <summary>
        /// The result has Kind Unspecified. ToLocalTime treats Unspecified as UTC, so the
        /// callback's local-time conversion is correct.
        /// </summary>
        public static DateTime FromUnixEpochTime(int unixTime)
        {
            DateTime epoch = new DateTime(1970, 1, 1);
            return epoch.AddSeconds(unixTime);
        }
        #endregion Public Methods
    }
}
