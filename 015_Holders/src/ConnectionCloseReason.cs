namespace Holders
{
    /// <summary>Why a controller connection (socket or serial link) stopped: the reason its error events name.</summary>
    public enum ConnectionCloseReason
    {
        Closed,
        Disconnected,
        Faulted,
        InvalidPacket,
        Reset,
    }
}
