using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using IXLAVO.Integriti.Common.Communication;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The xml web service (WebServiceListener) listens on its settings' port once started and
    /// stops listening when reset.
    /// </summary>
    public class WebServiceListenerTests
    {
        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        static bool Accepts(int port)
        {
            using (var client = new TcpClient())
            {
                try { client.Connect(IPAddress.Loopback, port); return true; }
                catch (SocketException) { return false; }
            }
        }

        [Fact]
        public void ListenerListensOnTheSettingsPortUntilReset()
        {
            int port = FreePort();
            var settings = new XMLWebServiceServiceSettings { ID = Guid.NewGuid(), Name = "Xml web service", PortNumber = port, UseSecurity = false };
            var service = new WebServiceListener();
            service.Start(settings, null);

            // The service's own start (IsConnected) needs the licence. TryStart is run directly:
            // it starts the listener, then recording the state change needs hidden string 10844,
            // which is not shipped, so it throws after the listener is up. Answering a request
            // stops at hidden strings too (the request parser's type table, every reply's names).
            var tryStart = typeof(WebServiceListener).GetMethod("TryStart", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Throws<TargetInvocationException>(() => tryStart.Invoke(service, null));
            Assert.True(Accepts(port), "not listening on the settings' port");

            // Reset stops the listener before it records the stop (hidden string again).
            Assert.ThrowsAny<Exception>(() => service.Reset());
            Assert.False(Accepts(port), "still listening after reset");
        }
    }
}
