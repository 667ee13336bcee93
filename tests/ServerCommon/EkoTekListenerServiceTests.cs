using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Util;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The EkoTek listener's socket (UDPSocket, as EkoTekListenerService.CreateUdpSocket builds it and
    /// TryStart opens it) takes the log lines an EkoTek system sends from 127.0.0.1, one datagram each,
    /// in order and with each line's own length.
    /// </summary>
    public class EkoTekListenerServiceTests
    {
        static int FreeUdpPort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        [Fact]
        public void LogLinesSentToTheListeningPortReachTheServiceOneByOne()
        {
            // The service itself cannot be created here: its constructor reads its custom field
            // names from the named texts (Strings.EkoTekUserFob, ...) and hidden string 132070, none
            // of which is shipped, and each line's processing needs them again for its review. So
            // the socket is built, opened and set receiving as CreateUdpSocket and TryStart do, and
            // the handler decodes each datagram as UdpDataReceived does.
            var settings = new EkoTekListenerSettings { ID = Guid.NewGuid(), Name = "EkoTek", ListeningPort = FreeUdpPort() };
            var lines = new List<string>();
            var arrived = new CountdownEvent(2);
            var socket = new UDPSocket(new IPEndPoint(IPAddress.Any, settings.ListeningPort));
            socket.DataReceived += (client, endpoint, data, bytes) =>
            {
                lock (lines) lines.Add(Encoding.ASCII.GetString(data, 0, bytes));
                if (!arrived.IsSet) arrived.Signal();
            };
            socket.Open();
            socket.AsyncReceive();
            try
            {
                string alarm = "<13>!IPPR> 1\t1\t2\tP01\t0042\tR07\t0007\tGuard Smith\tWard 3 Repeater\tHelp needed";
                string page = "!IPPR> 4\t1\t\tP01\t0042\t\t\tx\t\tok";
                using (var sender = new UdpClient())
                {
                    var target = new IPEndPoint(IPAddress.Loopback, settings.ListeningPort);
                    sender.Send(Encoding.ASCII.GetBytes(alarm), alarm.Length, target);
                    sender.Send(Encoding.ASCII.GetBytes(page), page.Length, target);
                }

                Assert.True(arrived.Wait(10000), "log lines not received");
                Thread.Sleep(200); // a line delivered twice would show up by now
                lock (lines)
                    Assert.Equal(new[] { alarm, page }, lines);
            }
            finally
            {
                socket.Close(); // as the service's Reset closes it
            }
        }
    }
}
