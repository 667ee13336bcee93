/*
 * Declares the callback signature for data received on a UDPSocket: sender, remote endpoint,
 * buffer and byte count.
 */
using IXLAVO.Logging;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace IXLAVO.Util
{
    public delegate void UDPReceiveDataHandler(UDPSocket sender, EndPoint remoteEndpoint, byte[] msgBuffer, int nBytesRead);
}
