using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Communication.Interfaces;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The pager service dials its TAP gateway on 127.0.0.1 as its connection settings say, opens
    /// the TAP session (CR, then ESC PG1 once the gateway has answered), and when the page fails it
    /// logs out with EOT, hangs up and reports the message Failed.
    /// </summary>
    public class PagerCommunicationServiceTests
    {
        // A TAP gateway on 127.0.0.1: answers the first CR with "ID=" and gives all it was sent
        // until the service hangs up.
        static Task<string> ServeOneSession(TcpListener listener)
        {
            return Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    stream.ReadTimeout = 10000;
                    var received = new StringBuilder();
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        received.Append((char)b);
                        if (received.ToString() == "\r")
                        {
                            byte[] prompt = Encoding.ASCII.GetBytes("ID=\r");
                            stream.Write(prompt, 0, prompt.Length);
                        }
                    }
                    return received.ToString();
                }
            });
        }

        [Fact]
        public void PageOpensATapSessionWithTheGatewayAndLogsOutWhenItFails()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var session = ServeOneSession(listener);

                var settings = new PagerServiceSettings { ID = Guid.NewGuid(), Name = "Pager" };
                settings.ConnectionSettings.ConnectionType = EConnectionType.TcpClient;
                settings.ConnectionSettings.RemoteServerIP = "127.0.0.1";
                settings.ConnectionSettings.Port = port;
                var service = new PagerCommunicationService();
                var statuses = new List<CommunicationMessageStatus>();
                service.MessageReceived += (s, e) => statuses.Add(e.Status);
                service.Start(settings, null);
                service.SendMessage(new PagerCommunicationMessage { Destination = "1234", Content = "Door forced" });

                // The service's own start (IsConnected) cannot run here: its state change is
                // recorded as a review whose text is a hidden string (10844) that is not shipped.
                // So the worker's one step, ProcessMessage, is run directly. The opening exchange
                // stops at hidden string 134555 (the terminator of the gateway's login reply)
                // before the page block is written, which it is on every path: a link left open by
                // a failed start is closed as idle first, since no message time was set. What
                // runs is the dial, the login frames, and the failure path's logout and hang-up.
                var process = typeof(PagerCommunicationService).GetMethod("ProcessMessage", BindingFlags.Instance | BindingFlags.NonPublic);
                process.Invoke(service, null);

                Assert.True(session.Wait(10000), "the gateway session did not end");
                Assert.Equal("\r\x1bPG1\r\x04\r", session.Result);
                Assert.Equal(2, statuses.Count);
                Assert.Equal(CommunicationMessageStatus.Processing, statuses[0]);
                Assert.Equal(CommunicationMessageStatus.Failed, statuses[1]);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void PageToAGatewayThatNeverAnswersFailsInsteadOfWaitingForever()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var hangUp = new System.Threading.ManualResetEventSlim();
            try
            {
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The gateway takes the call and stays silent until the test is over.
                Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                        hangUp.Wait(60000);
                });

                var settings = new PagerServiceSettings { ID = Guid.NewGuid(), Name = "Pager" };
                settings.ConnectionSettings.ConnectionType = EConnectionType.TcpClient;
                settings.ConnectionSettings.RemoteServerIP = "127.0.0.1";
                settings.ConnectionSettings.Port = port;
                var service = new PagerCommunicationService();
                var statuses = new List<CommunicationMessageStatus>();
                service.MessageReceived += (s, e) => statuses.Add(e.Status);
                service.Start(settings, null);
                service.SendMessage(new PagerCommunicationMessage { Destination = "1234", Content = "Door forced" });

                // As above, the worker's one step is run directly; the opening exchange waits for
                // the gateway's answer to the first CR, which never comes.
                var process = typeof(PagerCommunicationService).GetMethod("ProcessMessage", BindingFlags.Instance | BindingFlags.NonPublic);
                var page = Task.Run(() => process.Invoke(service, null));

                Assert.True(page.Wait(30000), "the page still waits for the silent gateway");
                Assert.Equal(new[] { CommunicationMessageStatus.Processing, CommunicationMessageStatus.Failed }, statuses.ToArray());
            }
            finally
            {
                hangUp.Set();
                listener.Stop();
            }
        }
    }
}
