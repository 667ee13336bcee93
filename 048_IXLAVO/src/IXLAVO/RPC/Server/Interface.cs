/*
 * Server-side contracts: a delegate that builds a service object for a host session from creation
 * parameters, and the session interface with its ID, connection state, endpoint, diagnostics,
 * close operations, closed event and user-state slot.
 */
using System;
using System.Net;
namespace IXLAVO.RPC.Server
{
    public delegate object ServiceInstantiator(IHostSession hostSession, object[] oCreateParams);

    public interface IHostSession
    {
        System.Guid SessionID { get; }
        bool IsConnected { get; }
        EndPoint RemoteEndpoint { get; }
        void Close();
        event EventHandler SessionClosed;
        object UserSession { get; set; }
        void CloseConnection();
        IConnectionDiagnostics ConnectionDiagnosticInfo { get; }
        void SetConnectionName(string name);
        void SetClosing(bool isClosing);
    }
}
