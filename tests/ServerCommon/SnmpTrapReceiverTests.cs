using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using Singletons;
using SnmpSharpNet;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The SNMP trap receiver's listener (TrapListener, as SnmpTrapReceiverService starts it) takes
    /// a v2c trap sent to its UDP port on 127.0.0.1 and raises one message per variable binding.
    /// </summary>
    public class SnmpTrapReceiverTests
    {
        static int FreeUdpPort()
        {
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
        }

        [Fact]
        public void TrapSentToTheListenerBecomesOneMessagePerBinding()
        {
            // The service's own start cannot run here: its state change is recorded as a review
            // whose text is a hidden string (10844) that is not shipped, and so is each received
            // trap's review. The listener is started as TryStart starts it.
            var settings = new SNMPTrapReceiverServiceSettings { ID = Guid.NewGuid(), Name = "Traps", ListeningPort = FreeUdpPort() };
            var received = new List<SNMPTrapMessage>();
            var arrived = new CountdownEvent(2);
            var listener = new TrapListener(settings.ListeningPort);
            listener.TrapReceived += (s, e) => { lock (received) received.Add(e.Message); arrived.Signal(); };
            listener.Start();
            try
            {
                var bindings = new VbCollection();
                bindings.Add(new Oid("1.3.6.1.4.1.46224.5"), new OctetString("door forced"));
                bindings.Add(new Oid("1.3.6.1.4.1.46224.6"), new Integer32(42));
                new TrapAgent().SendV2Trap(new IpAddress(IPAddress.Loopback), settings.ListeningPort, "site", 900, new Oid("1.3.6.1.4.1.46224.1.0.3"), bindings);

                Assert.True(arrived.Wait(10000), "trap not received");
                Assert.Equal("1.3.6.1.4.1.46224.5", received[0].ValueOid);
                Assert.Equal("door forced", received[0].Value);
                Assert.Equal("42", received[1].Value);
                Assert.Equal("1.3.6.1.4.1.46224.1.0.3", received[0].TrapOid);
                Assert.Equal("site", received[1].Community);
            }
            finally
            {
                listener.Dispose();
            }
        }
    }
}
