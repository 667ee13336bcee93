/*
 * Holds fixed English texts for status and log messages about refreshing devices, persisted
 * connections, invoked commands, SDK management, video viewing, playback, PTZ, audio and
 * connection states. Every member is a static get-only property whose getter returns a string
 * literal, so callers read it without an instance and cannot reassign it. Texts holding {0} or {1}
 * use .NET composite format syntax, and string.Format throws FormatException when given fewer
 * arguments than the highest placeholder index needs.
 */
namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// A static class cannot be instantiated or inherited, and each expression-bodied getter
    /// returns the same interned literal on every call.
    /// </summary>
    public static class CommonStrings
    {
        /// <summary>
        /// The caller's argument replaces {0}: string.Format(RefreshingChildDevices, 12) gives
        /// "Refreshing 12 Child Devices".
        /// </summary>
        public static string RefreshingChildDevices => "Refreshing {0} Child Devices";
        public static string RefreshChildDevicesConnected => "Connected to {0}";
        public static string RefreshChildDevicesUnableToConnect => "Unable to connect to {0}";
        public static string RefreshChildDevicesNumRetrieved => "{0} Child Devices Refreshed";
        public static string RefreshChildDevicesDisconnecting => "Disconnecting";

        /// <summary>
        /// These device-level texts carry no placeholder and can be shown as they are.
        /// </summary>
        public static string RefreshingDevice => "Refreshing Device";
        public static string RefreshDeviceConnected => "Connected";
        public static string RefreshDeviceUnableToConnect => "Unable to connect";
        public static string RefreshDeviceDisconnecting => "Refreshing {0} Child Devices";

        /// <summary>
        /// Several members across groups return the same text "Connected to {0}", yet each is a
        /// separate property, so changing one group's wording leaves the others as they are.
        /// </summary>
        public static string PersistedConnectionConnected => "Connected to {0}";
        public static string PersistedConnectionSubscribedEvents => "Subscribed to Event Notifications on {0}";
        public static string PersistedConnectionSubscribedAlarms => "Subscribed to Alarm Notifications on {0}";

        /// <summary>
        /// Two arguments are needed here: string.Format(PersistedConnectionStartedStatusThread,
        /// "Camera1", "Enabled") gives "Started Thread for Camera1 - Status: Enabled".
        /// </summary>
        public static string PersistedConnectionStartedStatusThread => "Started Thread for {0} - Status: {1}";
        public static string PersistedConnectionUnableToStartStatusThread => "Unable to start thread for {0} - Status: {1}";
        public static string PersistedConnectionStarted => "Started";
        public static string PersistedConnectionEnabledState => "Enabled";
        public static string PersistedConnectionFailedToBegin => "Failed to commence connection thread";
        public static string PersistedConnectionFailedToBeginWithError => "Failed to commence connection thread - Error: {0}";
        public static string PersistedConnectionStopped => "Stopped";
        public static string PersistedConnectionStoppedState => "Disabled";
        public static string PersistedConnectionUnsubscribedEvents => "Unsubscribed to Event Notifications";
        public static string PersistedConnectionUnsubscribedAlarms => "Unsubscribed to Alarm Notifications";
        public static string PersistedConnectionFailed => "Stopped";
        public static string PersistedConnectionFailedState => "Failed to Connect";
        public static string PersistedConnectionRestored => "Restored";

        /// <summary>
        /// The first text needs one argument; Executed, Disconnecting and UnableToConnect need
        /// none.
        /// </summary>
        public static string InvokeCommandNotSupported => "Command {0} Unsupported";
        public static string InvokeCommandConnected => "Connected to {0}";
        public static string InvokeCommandExecuted => "Sent";
        public static string InvokeCommandDisconnecting => "Disconnecting";
        public static string InvokeCommandExistingConnection => "Using persisted connection to {0}";
        public static string InvokeCommandUnableToConnect => "Unable to connect";

        /// <summary>
        /// Only SDKManagerConnected and the last three texts in this group take an argument.
        /// </summary>
        public static string SDKManagerInit => "Initisalising";
        public static string SDKManagerShutdown => "Shutting down";
        public static string SDKManagerRemovingConnection => "Removing Connection";
        public static string SDKManagerConnecting => "Connecting";
        public static string SDKManagerConnected => "Connected to {0}";
        public static string SDKManagerAttributesChanged => "Settings for {0} updated";
        public static string SDKManagerExistingOnlineConnection => "Existing online connection retained for: {0}";
        public static string SDKManagerExistingOfflineConnection => "Existing offline connection retained for: {0}";

        // Video viewer
        public static string VideoViewerIntialised => "VideoViewer intialised";
        public static string VideoViewerOverlaysConfigured => "VideoViewer overlays configured";
        public static string VideoViewerServerConnected => "Connected to {0}";
        public static string VideoViewerCameraRetrieved => "Camera {0} retrieved";
        public static string VideoViewerCameraConnected => "Connection to {0} successful";
        public static string VideoViewerDisconnected => "Disconnected";
        public static string VideoViewerSwitchToLive => "Switch to live...";

        public static string PlaybackCommand => "Playback";
        /// <summary>
        /// The text labels its argument as UTC but converts nothing, so the value passed in must
        /// already be in UTC.
        /// </summary>
        public static string PlaybackTime => "Start: {0} UTC";
        public static string PlaybackTimeNotFound => "StartUTC not found";
        public static string PlaybackCommandNotSupported => "Track";

        public static string PtzCommand => "Ptz";
        public static string PtzNotSupportedOnCamera => "Unsupported";
        public static string PtzCommandNotSupported => "{0}: Ptz {0}";
        /// <summary>
        /// string.Format(PtzPreset, "A", 3) gives "A: Preset 3"; a call with one argument throws
        /// FormatException.
        /// </summary>
        public static string PtzPreset => "{0}: Preset {1}";
        public static string PtzPresetNotExist => "Missing";

        public static string AudioControlCommand => "Audio {0}";
        public static string AudioControlCommandNotSupported => "Audio {0} Unsupported";
        public static string AudioControlIntialising => "Audio {0} initialising";
        /// <summary>
        /// Two arguments fill this text: string.Format(AudioControlVolumeUpdated, "Volume", 50)
        /// gives "Audio: Volume 50".
        /// </summary>
        public static string AudioControlVolumeUpdated => "Audio: {0} {1}";

        /// <summary>
        /// These state names contain no spaces, so each text matches its property name exactly.
        /// </summary>
        public static string Online => "Online";
        public static string Offline => "Offline";
        public static string Connected => "Connected";
        public static string Disconnected => "Disconnected";
        public static string Connecting => "Connecting";
        public static string Disconnecting => "Disconnecting";
        public static string ConnectionLost => "ConnectionLost";
        public static string ConnectionFailed => "ConnectionFailed";
        public static string Disabled => "Disabled";
        public static string Ok => "Ok";
        public static string NoSignal => "NoSignal";
        public static string Unknown => "Unknown";

        /// <summary>
        /// Start and Stop have no placeholders and need no formatting.
        /// </summary>
        public static string Start => "Start";
        public static string Stop => "Stop";
    }
}
