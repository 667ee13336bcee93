using System;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// Provides an interface for playback control
    /// </summary>
    public interface ICCTVPlaybackControl : IDeviceViewer
    {
        /// <summary>
        /// Gotoes the playback time.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <param name="startPlayback">if set to <c>true</c> [start playback].</param>
        void GotoPlaybackTime(DateTime time, bool startPlayback);
        /// <summary>
        /// Sends the playback command.
        /// </summary>
        /// <param name="command">The command.</param>
        void SendPlaybackCommand(PlaybackCommand command);
        /// <summary>
        /// Gets the playback mode.
        /// </summary>
        /// <returns></returns>
        PlaybackCommand GetPlaybackMode();
    }
}
