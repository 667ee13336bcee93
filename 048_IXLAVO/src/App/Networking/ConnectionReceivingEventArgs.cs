using System.Net.Sockets;

namespace App.Networking;

public class ConnectionReceivingEventArgs : AcceptedSocketEventArgs
{
    public ConnectionReceivingEventArgs(Socket socket)
        : base(socket)
    {
    }

    public bool Handled { get; set; }
}
