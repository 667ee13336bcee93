using HanwhaTechwinPlugin.PluginDescription;

namespace HanwhaTechwinPlugin
{
    /// <summary>
    /// The stream addresses the viewer builds for a camera ({0} address, {1} port, {2} the camera's
    /// id or start time) and for a recorder ({2} the session part or the playback query). The source
    /// gives only these names and their arguments: the path layout below is the plainest that
    /// carries them.
    /// </summary>
    public static class HanwhaTechwinRequestGenerator
    {
        public const string CommandServerIPCameraClipLiveStream = "rtsp://{0}:{1}/live/{2}";
        public const string CommandServerIPCameraClipPlaybackStream = "rtsp://{0}:{1}/playback/{2}";
        public const string CommandServerLiveStream = "rtsp://{0}:{1}/live{2}";
        public const string CommandServerIDPartString = "/{0}";
        public const string PlaybackUriString1 = "rtsp://{0}:{1}/{2}";
        public const string PlaybackUriString2 = "playback/";
        public const string PlaybackUriString3 = "-";
        public const string PlaybackTimeFormat = "yyyyMMdd'T'HHmmss";
        public const string BeginPlaybackTimeFormat = "yyyyMMdd'T'HHmmss'Z'";
    }

    /// <summary>The plug-in's name as its logs and the player library show it, and the stream scheme.</summary>
    public static class PluginConstants
    {
        public static string ProductName => HanwhaTechwinPluginDescription.IntegrationName;

        public const string RTSPScheme = "rtsp";
    }

    /// <summary>The viewer's error texts.</summary>
    public static class Strings
    {
        public const string ErrorDeviceDidNotRespond = "{0} did not respond.";
    }
}
