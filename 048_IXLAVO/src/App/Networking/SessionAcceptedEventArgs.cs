using System;
using System.Net;

namespace App.Networking;

public class SessionAcceptedEventArgs : EventArgs
{
    internal SessionAcceptedEventArgs(ISession session, EndPoint localEndpoint, EndPoint remoteEndpoint)
    {
        Session = session;
        LocalEndpoint = localEndpoint;
        RemoteEndpoint = remoteEndpoint;
    }

    public ISession Session { get; private set; }

    public EndPoint LocalEndpoint { get; private set; }

    public EndPoint RemoteEndpoint { get; private set; }
}
