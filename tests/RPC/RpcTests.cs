using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.RPC;
using IXLAVO.RPC.Server;
using IXLAVO.RPC.Sockets;
using Xunit;

namespace Security.Tests
{
    public interface ICalculatorService : IRPCInterface
    {
        int Add(int a, int b);

        void Announce(string text);

        event EventHandler<AnnouncedEventArgs> Announced;
    }

    public interface IAnnouncer
    {
        event EventHandler<AnnouncedEventArgs> Announced;
    }

    public interface IDoorService : IRPCInterface, IAnnouncer
    {
        void Open(string door);
    }

    public class DoorService : IDoorService
    {
        public event EventHandler<AnnouncedEventArgs> Announced;

        public void Open(string door) => Announced?.Invoke(this, new AnnouncedEventArgs { Text = door + " open" });
    }

    public class DisposableCalculatorService : CalculatorService, IRemoteDisposable
    {
        public bool Disposed;

        public void Dispose() => Disposed = true;
    }

    public interface ISessionService : IRPCInterface
    {
        string CurrentUser();
    }

    public class SessionService : ISessionService
    {
        public string CurrentUser() => (string)IXLAVO.RPC.Util.GetCurrentHostSession().UserSession;
    }

    public interface INotRemotable
    {
        int Add(int a, int b);
    }

    [Serializable]
    public class AnnouncedEventArgs : EventArgs
    {
        public string Text;
    }

    public class CalculatorService : ICalculatorService
    {
        public event EventHandler<AnnouncedEventArgs> Announced;

        public int Add(int a, int b) => a + b;

        public void Announce(string text) => Announced?.Invoke(this, new AnnouncedEventArgs { Text = text });
    }

    public class RpcTests
    {
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void ClientCallsServerMethodAndReceivesServerEvent()
        {
            var server = new RPCServer();
            server.AddInterfaceInstanceProvider<ICalculatorService>(new ServiceInstantiator((session, args) => new CalculatorService()));
            int port = FreePort();
            server.Start(new IPEndPoint(IPAddress.Loopback, port));
            var client = new ClientRPCConnection { SynchronousRequestTimeoutMS = 10000 };
            try
            {
                client.Connect("127.0.0.1", port);
                var calculator = client.GetDefaultHandler<ICalculatorService>();

                Assert.Equal(5, calculator.Add(2, 3));

                string received = null;
                using (var arrived = new ManualResetEventSlim())
                {
                    calculator.Announced += (sender, e) => { received = e.Text; arrived.Set(); };
                    calculator.Announce("door open");
                    Assert.True(arrived.Wait(10000));
                }
                Assert.Equal("door open", received);
            }
            finally
            {
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void ClientReceivesEventDeclaredOnBaseInterface()
        {
            var server = new RPCServer();
            server.AddInterfaceInstanceProvider<IDoorService>(new ServiceInstantiator((session, args) => new DoorService()));
            int port = FreePort();
            server.Start(new IPEndPoint(IPAddress.Loopback, port));
            var client = new ClientRPCConnection { SynchronousRequestTimeoutMS = 10000 };
            try
            {
                client.Connect("127.0.0.1", port);
                var doors = client.GetDefaultHandler<IDoorService>();

                string received = null;
                using (var arrived = new ManualResetEventSlim())
                {
                    doors.Announced += (sender, e) => { received = e.Text; arrived.Set(); };
                    doors.Open("front door");
                    Assert.True(arrived.Wait(10000));
                }
                Assert.Equal("front door open", received);
            }
            finally
            {
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void SharedObjectIsDisposedWhenTheLastClientReleasesIt()
        {
            var shared = new DisposableCalculatorService();
            var server = new RPCServer();
            server.AddInterfaceInstanceProvider<ICalculatorService>(new ServiceInstantiator((session, args) => shared));
            int port = FreePort();
            server.Start(new IPEndPoint(IPAddress.Loopback, port));
            var first = new ClientRPCConnection { SynchronousRequestTimeoutMS = 10000 };
            var second = new ClientRPCConnection { SynchronousRequestTimeoutMS = 10000 };
            try
            {
                first.Connect("127.0.0.1", port);
                second.Connect("127.0.0.1", port);
                var held = second.GetDefaultHandler<ICalculatorService>();
                var released = first.GetDefaultHandler<ICalculatorService>();
                released.Announced += (sender, e) => { };
                IXLAVO.RPC.Util.ReleaseRemoteObject(released);

                held.Announce("door open");
                IXLAVO.RPC.Util.ReleaseRemoteObject(held);

                Assert.True(shared.Disposed);
            }
            finally
            {
                first.Close();
                second.Close();
                server.Stop();
            }
        }

        [Fact]
        public void ServiceSeesTheSessionOfTheCallingClient()
        {
            var server = new RPCServer();
            server.ConnectionAccepted += (sender, e) => e.Session.UserSession = "operator at " + e.RemoteEndpoint;
            server.AddInterfaceInstanceProvider<ISessionService>(new ServiceInstantiator((session, args) => new SessionService()));
            int port = FreePort();
            server.Start(new IPEndPoint(IPAddress.Loopback, port));
            var client = new ClientRPCConnection { SynchronousRequestTimeoutMS = 10000 };
            try
            {
                client.Connect("127.0.0.1", port);
                var service = client.GetDefaultHandler<ISessionService>();

                Assert.StartsWith("operator at 127.0.0.1:", service.CurrentUser());
            }
            finally
            {
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void ServerRefusesProviderForInterfaceThatIsNotRemotable()
        {
            var server = new RPCServer();
            Assert.Throws<ArgumentException>(() => server.AddInterfaceInstanceProvider<INotRemotable>(new ServiceInstantiator((session, args) => null)));
        }

        [Fact]
        public void FrameHeaderWithBrokenCheckIsRejected()
        {
            var header = new byte[FramedConnection.LENGTH_PREFIX_BYTES];
            FramedConnection.PackMessageSize(header, 1468);
            Assert.True(FramedConnection.UnpackMessageSize(header, out int size));
            Assert.Equal(1468, size);

            header[7] ^= 0x01;
            Assert.False(FramedConnection.UnpackMessageSize(header, out _));
        }
    }
}
