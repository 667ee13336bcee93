/*
 * Contract for a device link: connection state, reset, flush and single-byte sends.
 */
namespace Utilities {
    public interface IDeviceControl
    {
        bool IsConnected();
        void Connect();
        void Disconnect();
        void Reset();
        void Flush();
        void SendByte(byte value);
    }
}
