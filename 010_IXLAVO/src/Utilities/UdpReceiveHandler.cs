/*
 * Callback for received UDP data: sender, remote endpoint, buffer, and the number of bytes read
 * into it.
 */
using System.Net;

namespace Utilities {
    public delegate void UdpReceiveHandler(UdpListener sender, EndPoint remoteEndpoint, byte[] msgBuffer, int nBytesRead);
}
