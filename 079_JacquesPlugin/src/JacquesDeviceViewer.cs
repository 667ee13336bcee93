/*
 * Shows a device's video stream in a VLC control hosted inside a parent panel, and exposes
 * connect, status, teardown and digital PTZ calls for it. The constructor reads the intercom
 * system data from the parent device's attributes and the point settings from the device's own
 * attributes, and fixes a per-device XML file path. InitialiseUI must run before the other
 * members, because it creates the VLC control and the digital PTZ controller that they use.
 * Connect picks the credentials, writes them into that XML file and has VLC play it.
 * DestroyConnection stops playback, deletes the file and releases the device's session in
 * JacquesSDKManager.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Security;
using System.Windows.Forms;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using Vlc.DotNet.Forms;
using Integration.Common;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Bindings;
using IXLAVO.Util;
using JacquesPlugin.PluginDescription;

using Vlc.DotNet.Core.Interops.Signatures;
using Vlc.DotNet.Core;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace JacquesPlugin
{
    public class JacquesDeviceViewer : IDeviceViewer, IDeviceConnection, ICCTVPtzControl
    {
        #region Class variables

        private LoggingOracle _logging;

        private IViewerNotification _notification;
        private DeviceInfo _deviceInfo;

        private JacquesIntercomSystemData _intercomSystemData;
        private JacquesIntercomPointSettings _devicePointSettings;

        private VlcControl _vlcController;
        private VideoErrorControl _videoErrorControl;
        private DigitalPtzController _digitalPtzController;

        /// <summary>
        /// Path of the per-device request file that Connect writes and VLC plays; DestroyConnection
        /// deletes it again.
        /// </summary>
        private string _xmlFile = "";

        #endregion

        #region Constructor

        public JacquesDeviceViewer(DeviceInfo deviceInfo)
        {
            _deviceInfo = deviceInfo;

            // System-wide settings such as LogVerbosity come from the parent device, while user
            // name, password and HasCredentials come from this device point.
            _intercomSystemData = IntegrationSerializeHelper.DeserializeItem<JacquesIntercomSystemData>(deviceInfo.Parent.Attributes);
            _devicePointSettings = IntegrationSerializeHelper.DeserializeItem<JacquesIntercomPointSettings>(deviceInfo.Attributes);

            // For a DeviceId d the file is <common application
            // data>\Integriti\VideoStreamFiles\JacquesVideoStreamFile{d}.xml, so each device
            // writes its own file.
            _xmlFile = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Integriti",
                "VideoStreamFiles",
                $"JacquesVideoStreamFile{deviceInfo.DeviceId}.xml");

            // The folder is created up front so that File.WriteAllLines in Connect does not fail
            // on a missing directory.
            if (!Directory.Exists(Path.GetDirectoryName(_xmlFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_xmlFile));
            }

            _logging = new LoggingOracle(
                JacquesPluginDescription.IntegrationName,
                JacquesPluginDescription.HostInterface,
                _intercomSystemData.LogVerbosity);

            _videoErrorControl = new VideoErrorControl();
        }

        #endregion

        /// <summary>
        /// Example: with %ProgramW6432% = C:\Program Files, a 64-bit process gets C:\Program
        /// Files\VideoLAN\VLC and a 32-bit process gets C:\Program Files (x86)\VideoLAN\VLC.
        /// </summary>
        private static readonly string VLCPluginsFolder = 
            Environment.ExpandEnvironmentVariables(@"%ProgramW6432%") +
            (Environment.Is64BitProcess ? "" : @" (x86)") + 
            @"\VideoLAN\VLC";

        /// <summary>
        /// Puts the text on the video error overlay first so it stays visible, then throws so the
        /// caller's operation fails; this method never returns normally.
        /// </summary>
        private void ThrowException(string errorText)
        {
            _videoErrorControl.Show(errorText);

            throw new Exception(errorText);
        }

        #region IDeviceViewer

        public bool InitialiseUI(Control parentPanel, IViewerNotification notifier)
        {
            JacquesSDK.InitialiseSDK(_logging, 20, false);

            _notification = notifier;

            // Checked before the control is created, so a missing VLC folder throws and nothing is
            // added to the panel.
            if (!Directory.Exists(VLCPluginsFolder))
            {
                ThrowException($"LibVlc Directory Not Found {JacquesPluginDescription.IntegrationName}");
            }

            _vlcController = new Vlc.DotNet.Forms.VlcControl();
            // The library directory and event handlers are set between BeginInit and EndInit so
            // they are in place when the control finishes initialising.
            _vlcController.BeginInit();
            _vlcController.VlcLibDirectory = new DirectoryInfo(VLCPluginsFolder);

            _vlcController.Anchor =
                System.Windows.Forms.AnchorStyles.None;
            _vlcController.Dock =
                System.Windows.Forms.DockStyle.Fill;
            parentPanel.Controls.Add(_vlcController);

            // Clicks are forwarded to the host notifier, which is why _notification is assigned
            // before these handlers are attached.
            _vlcController.Click += VideoClicked;
            _vlcController.DoubleClick += VideoDoubleClicked;

            _vlcController.EndReached += EndReachedHandle;
            _vlcController.Playing += PlayingHandle;
            _vlcController.Paused += PausedHandle;

            _vlcController.EndInit();

            _videoErrorControl.Initialise(_vlcController);

            _logging.LogVideoViewerInitialised(_deviceInfo);

            _digitalPtzController = new DigitalPtzController(_vlcController);

            return true;
        }

        private void PausedHandle(object sender, VlcMediaPlayerPausedEventArgs e)
        {
            _videoErrorControl.Show(TS.Translate("Camera is Paused!"));
            _logging.WriteToLog(
                LogLevel.debug, $"********Paused:****** {_deviceInfo}");
        }

        private void PlayingHandle(object sender, VlcMediaPlayerPlayingEventArgs e)
        {
            _logging.WriteToLog(
                LogLevel.debug, $"********Playing:****** {_deviceInfo}");
        }

        private void EndReachedHandle(object sender, VlcMediaPlayerEndReachedEventArgs e)
        {
            // End of stream is reported with the same paused message as a real pause.
            _videoErrorControl.Show(TS.Translate("Camera is Paused!"));
            _logging.WriteToLog(
                LogLevel.debug, $"********EndReachedHandle called:****** {_deviceInfo}");
        }
        private void VideoDoubleClicked(object sender, EventArgs e)
        {
            _notification.NotifyDoubleClick();
        }

        private void VideoClicked(object sender, EventArgs e)
        {
            _notification.NotifyClick();
        }

        public bool Connect(bool wait)
        {
            string userName = String.Empty;
            string password = String.Empty;

            // The state cache may carry VideoBackChannelDetails as "username:password"; the ?.
            // checks below treat a null result as having no details.
            var jacquesVideoDetails = IntegrationSerializeHelper.DeserializeItem<JacquesVideoDetails>(JacquesPluginDescription.HostInterface.RetrieveStateCache(_deviceInfo.DeviceId));

            // Point settings win when they are flagged as holding credentials or when there are no
            // back-channel details; with null point settings only the back-channel branch can
            // apply.
            if(_devicePointSettings != null && 
                (_devicePointSettings.HasCredentials 
                    || string.IsNullOrWhiteSpace(jacquesVideoDetails?.VideoBackChannelDetails)))
            {
                // Use the Username and Password from the Device Point Settings
                userName = _devicePointSettings.UserName;
                password = _devicePointSettings.Password;
            }
            else if (!string.IsNullOrWhiteSpace(jacquesVideoDetails?.VideoBackChannelDetails))
            {
                // Example: "user:pass" splits into ["user", "pass"]; text with no colon gives a
                // user name and a null password.
                var userPass = jacquesVideoDetails.VideoBackChannelDetails.Split(':');
                userName = userPass?[0];
                password = userPass?.Length > 1 ? userPass[1] : null;
            }

            // A blank value from either source, or no source at all, ends here with the message
            // shown on the overlay and an exception.
            if (string.IsNullOrWhiteSpace(userName) ||
                string.IsNullOrWhiteSpace(password))
            {
                ThrowException(
                    $"The username and password are not set for {_deviceInfo}. These need to be entered in the plugin manager page or the Video User Name and password of the intercom need to be stored in the added properties section. Please enter the value in the formate username:password. If the item is a user, it can be set from the Unit page and will overwrite the plugin manager settings, otherwise it will use the plugin manager settings.");
            }

            _logging.WriteToLog(LogLevel.info,
                $"Username set to {userName} and Password is set. Going to stream url.");

            // SecurityElement.Escape turns quotes, ampersands and angle brackets into XML entities
            // so a credential cannot break the attribute markup.
            string[] xmlFile = new string[5]
            {
                "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>",
                $"<ProfilesRequest password=\"{SecurityElement.Escape(password)}\">" ,
                @"<Connection type=""http"" username=""" + SecurityElement.Escape(userName) + @"""/>",
                @"<Options retries=""500""  retryInterval=""30"" timeout=""3.14159""/>",
                @"</ProfilesRequest>",
            };

            File.WriteAllLines(_xmlFile, xmlFile);

            // VLC is given the request file rather than a stream URL; later changes show up
            // through the Playing, Paused and EndReached handlers.
            _vlcController.Play(new FileInfo(_xmlFile));

            _logging.WriteToLog(LogLevel.info,
                $"Play has returned true for {_deviceInfo} all is well with the world.");

            return true;
        }

        public bool IsConnected()
        {
            // Any state other than Ended or Error counts as connected, so a stream that is still
            // opening or buffering reports true.
            return (_vlcController.State != MediaStates.Ended &&
                    _vlcController.State != MediaStates.Error);
        }

        public void DestroyConnection()
        {
            // The PTZ controller is stopped before the VLC control it wraps is stopped and
            // disposed.
            _digitalPtzController.Stop();

            _vlcController?.Stop();
            _vlcController?.Dispose();

            if (File.Exists(_xmlFile))
            {
                File.Delete(_xmlFile);
            }

            // Releases any native session held for this device id; RemoveHandle does nothing if
            // there is none.
            JacquesSDKManager.RemoveHandle(_deviceInfo.DeviceId);
        }

        #region ICCTVPtzControl

        public void SendPtzCommand(PtzCommand command, int argument)
        {
            _logging.LogVideoViewerPtzCommand(_deviceInfo, command, argument);

            // PTZ is applied digitally to the rendered video through the controller built over the
            // VLC control in InitialiseUI.
            _digitalPtzController.DigitalPtzCommand(command, argument);
        }

        public void GotoPtzPreset(int preset)
        {
            // Presets are only logged; no movement is sent.
            _logging.LogVideoViewerPtzPreset(_deviceInfo, preset);
        }

        #endregion

        #endregion
    }
}
