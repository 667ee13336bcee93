/*
 * Declares a contract for a channel that serves several paths, each keyed by a string: callers
 * open or close a path, take or write frames on it, and stop it, while arrivals and errors come as
 * events.
 */
using IXLAVO.Integriti.WELLEVIO;
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    public interface ChannelBase
    {
        void SetOpen(string path, bool open);

        bool IsOpen(string path);

        /// <summary>
        /// The timeout's unit, and what is returned when it ends with no frame, are left to the
        /// implementation.
        /// </summary>
        SkytunnelEnvelope DequeueFrame(string path, int timeout);

        void WriteFrame(SkytunnelEnvelope message, string path);

        event EventHandler<PacketReceivedEventArgs> FrameReceived;

        event EventHandler<ConnectionLostEventArgs> ErrorRaised;

        void Stop(string path);

        WELLEVIO_PATH_TYPES_T PathType { get; }

        string ComponentName { get; }

        string DisplayName { get; }
    }
}
