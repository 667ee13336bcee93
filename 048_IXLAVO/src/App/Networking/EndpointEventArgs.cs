using System;
using System.Net;

namespace App.Networking;

public class EndpointEventArgs : EventArgs
{
    internal EndpointEventArgs(EndPoint localEndpoint, EndPoint remoteEndpoint)
    {
        LocalEndpoint = localEndpoint;
        RemoteEndpoint = remoteEndpoint;
    }

    public EndPoint LocalEndpoint { get; private set; }

    public EndPoint RemoteEndpoint { get; private set; }
}
