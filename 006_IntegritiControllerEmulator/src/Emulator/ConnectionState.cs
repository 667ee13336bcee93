/*
 * Pairs a socket with a flag saying whether it is connected.
 */
namespace Emulator
{
    using IntegritiControllerEmulator;

    public sealed class ConnectionState
    {
        public PacketSendReceiveSocket Socket;
        public bool IsConnected;
    }
}
