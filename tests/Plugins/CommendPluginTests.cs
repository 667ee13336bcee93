using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using CommendPlugin;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The intercom server link of the Commend plug-in, against a server on 127.0.0.1 that the
    /// test runs: frames are a type byte (F2 data, F4 challenge, F5 challenge response), a subtype
    /// byte, the payload and FF.
    /// </summary>
    public class CommendPluginTests : IDisposable
    {
        private readonly TcpListener server = new TcpListener(IPAddress.Loopback, 0);
        private readonly RecordingHost host = new RecordingHost();
        private readonly IPluginDescription plugin = new CommendPluginHost().GetPluginDescriptors().Single();
        private readonly DeviceInfo device;

        public CommendPluginTests()
        {
            server.Start();
            plugin.Initialize(host);
            device = new DeviceInfo { ID = Guid.NewGuid(), Name = "Commend server", DeviceType = plugin.RetrieveNewDeviceType() };
        }

        public void Dispose()
        {
            ((IPersistedConnection)plugin).StopPersistedConnection(device.ID);
            server.Stop();
        }

        private TcpClient Start(bool monitorData, bool monitorChallenges)
        {
            device.Attributes = plugin.SerializePluginObject(new IntercomConnectionDetails
            {
                IPAddress = "127.0.0.1", Port = ((IPEndPoint)server.LocalEndpoint).Port, ServerPassword = "1234",
                AssociatedStationNumber = "0001", MonitorData = monitorData, MonitorChallenges = monitorChallenges,
            });
            ((IPersistedConnection)plugin).BeginPersistedConnection(device);
            return Accept();
        }

        private TcpClient Accept()
        {
            var accept = server.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000), "the plug-in did not connect");
            accept.Result.ReceiveTimeout = 5000;
            return accept.Result;
        }

        private static void SendFrame(TcpClient link, byte type, string payload)
        {
            var frame = new List<byte> { type, 0x00 };
            frame.AddRange(Encoding.ASCII.GetBytes(payload));
            frame.Add(0xFF);
            link.GetStream().Write(frame.ToArray(), 0, frame.Count);
        }

        private static byte[] ReadFrame(TcpClient link)
        {
            var frame = new List<byte>();
            int b;
            while ((b = link.GetStream().ReadByte()) >= 0)
            {
                frame.Add((byte)b);
                if (b == 0xFF)
                    break;
            }
            return frame.ToArray();
        }

        [Fact]
        public void PersistedLinkGoesActiveAndAnswersTheServersChallenge()
        {
            using (var link = Start(monitorData: false, monitorChallenges: true))
            {
                host.WaitForState(device.ID, DeviceState.Active);

                SendFrame(link, 0xF4, "A1B2");

                var reply = ReadFrame(link);
                Assert.Equal(0xF5, reply[0]);
                Assert.Equal(0xFF, reply[reply.Length - 1]);
                host.WaitForEvent(e => e.Message.StartsWith("Commend client 127.0.0.1 challenge:") && e.Device.ID == device.ID);
            }
        }

        [Fact]
        public void ServerDataIsParsedIntoAHostEvent()
        {
            using (var link = Start(monitorData: true, monitorChallenges: false))
            {
                // Command 0x42, serial 1234, data 0000, signal 0x11: hang up.
                SendFrame(link, 0xF2, "0042001234000011");

                host.WaitForEvent(e => e.Message == "Commend client 127.0.0.1 data: Signal hang up. Serial: 1234, Data: 0000");
            }
        }

        [Fact]
        public void DataAfterAPasswordFrameIsStillDelivered()
        {
            using (var link = Start(monitorData: true, monitorChallenges: false))
            {
                SendFrame(link, 0xF3, "1234");
                SendFrame(link, 0xF2, "0042001234000011");

                host.WaitForEvent(e => e.Message == "Commend client 127.0.0.1 data: Signal hang up. Serial: 1234, Data: 0000");
            }
        }

        [Fact]
        public void LostLinkSetsTheDeviceInErrorAndWaitsToReconnect()
        {
            using (var link = Start(monitorData: true, monitorChallenges: false))
            {
                host.WaitForState(device.ID, DeviceState.Active);
            }

            host.WaitForState(device.ID, DeviceState.Error);
            host.WaitForEvent(e => e.Message.StartsWith("Commend Client were closed, attempting reconnect"));
        }

        [Fact]
        public void CreateCallCommandSendsTheStationsToTheServer()
        {
            var commands = (ICommandProvider)plugin;
            device.Attributes = plugin.SerializePluginObject(new IntercomConnectionDetails { IPAddress = "127.0.0.1", Port = ((IPEndPoint)server.LocalEndpoint).Port });
            Assert.Equal(Enumerable.Range(1, 8).Select(i => (long)i), commands.GetCommands(device).Select(c => c.Id).OrderBy(i => i));

            var data = plugin.SerializePluginObject(new CommendCreateCallCommandData { StationFrom = "1201", StationTo = "3402" });
            Assert.True(commands.InvokeCommand(device, 1, data));

            using (var link = Accept())
            {
                var frame = ReadFrame(link);
                Assert.Equal(0xF2, frame[0]);
                Assert.Contains("12013402", Encoding.ASCII.GetString(frame, 2, frame.Length - 3));
            }
        }

        private class RecordingHost : IHostInterface
        {
            private readonly BlockingCollection<EventData> events = new BlockingCollection<EventData>();
            private readonly BlockingCollection<Tuple<Guid, DeviceState>> states = new BlockingCollection<Tuple<Guid, DeviceState>>();

            public void WaitForEvent(Func<EventData, bool> match) => WaitFor(events, match);

            public void WaitForState(Guid deviceId, DeviceState state) => WaitFor(states, s => s.Item1 == deviceId && s.Item2 == state);

            private static void WaitFor<T>(BlockingCollection<T> items, Func<T, bool> match)
            {
                var until = DateTime.UtcNow.AddSeconds(5);
                T item;
                while (items.TryTake(out item, until - DateTime.UtcNow > TimeSpan.Zero ? until - DateTime.UtcNow : TimeSpan.Zero))
                {
                    if (match(item))
                        return;
                }
                Assert.True(false, "the host was not told");
            }

            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) => events.Add(data);
            public void NotifyState(Guid deviceId, DeviceState state, string status) => states.Add(Tuple.Create(deviceId, state));
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }
    }
}
