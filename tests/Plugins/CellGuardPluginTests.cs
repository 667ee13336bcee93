using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using CellGuardPlugin;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The CellGuard plug-in (075), as the host joins it: its IPluginHost and description. The host has
    /// no licence to hand out, so the persisted link is started behind the description's licence checks.
    /// </summary>
    public class CellGuardPluginTests
    {
        private static (IPluginDescription, RecordingHost) Load()
        {
            var description = new CellGuardPluginHost().GetPluginDescriptors().Single();
            var host = new RecordingHost();
            description.Initialize(host);
            // Connections read the program's version from its entry assembly, which the test runner has none of.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (bool?)false);
            return (description, host);
        }

        private static DeviceInfo Server(int port, params DeviceInfo[] intercoms)
        {
            var details = new IntercomConnectionDetails { Address = "127.0.0.1", Port = port };
            var device = new DeviceInfo { ID = Guid.NewGuid(), Name = "CellGuard", DeviceType = DeviceType.IntercomSystem, Attributes = IntegrationSerializeHelper.SerializeItem(details) };
            device.ChildDevices.AddRange(intercoms);
            return device;
        }

        [Fact]
        public void LinkAndSiteFileNeedTheLicencesAndCommandsFollowTheDeviceKind()
        {
            var (description, _) = Load();
            var device = Server(1);

            Assert.ThrowsAny<Exception>(() => ((IPersistedConnection)description).BeginPersistedConnection(device));
            Assert.False(CellGuardPersistedConnection.PersistedConnectionEnabled(device.ID));
            Assert.ThrowsAny<Exception>(() => ((IHasChildDevices)description).RefreshChildDevices(device));

            var commands = (ICommandProvider)description;
            Assert.Equal(new long[] { 1, 3, 4, 6 }, commands.GetCommands(new DeviceInfo { DeviceType = DeviceType.IntercomPoint }).Select(c => c.Id));
            Assert.Equal(255, commands.GetCommands(device).Single().Id);
        }

        [Fact]
        public void MessagesFromTheServerAreAcknowledgedAndBecomeStatesAndAlarms()
        {
            var (_, host) = Load();
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var node = new DeviceInfo { ID = Guid.NewGuid(), Id = "N1", Name = "Staff station", DeviceType = DeviceType.IntercomPoint };
            var call = new DeviceInfo { ID = Guid.NewGuid(), Id = "C3", Name = "Cell 3", DeviceType = DeviceType.IntercomPoint };
            var device = Server(((IPEndPoint)server.LocalEndpoint).Port, node, call);
            try
            {
                CellGuardPersistedConnection.BeginPersistedConnection(device);
                using (var link = server.AcceptTcpClient())
                {
                    var stream = link.GetStream();
                    stream.ReadTimeout = 5000;
                    Assert.Equal("1(_ED-1 CONNECT)", Read(stream));

                    Write(stream, "7(N1 TRYING C3)\r");
                    Assert.Equal("7", Read(stream));
                    host.WaitForState(node.ID, DeviceState.Dialling);
                    host.WaitForState(call.ID, DeviceState.Busy);

                    Write(stream, "8(C3 TAMPER N1)\r");
                    Assert.Equal("8", Read(stream));
                    host.WaitForEvent(e => e.Transition == Transitions.IntegrationAlarm && e.Message.Contains("Tamper"));
                }
            }
            finally
            {
                CellGuardPersistedConnection.StopPersistedConnection(device.ID);
                server.Stop();
            }
        }

        [Fact]
        public void AMessageSplitAcrossTwoReadsIsAcknowledgedOnceWhole()
        {
            var (_, host) = Load();
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var node = new DeviceInfo { ID = Guid.NewGuid(), Id = "N1", Name = "Staff station", DeviceType = DeviceType.IntercomPoint };
            var call = new DeviceInfo { ID = Guid.NewGuid(), Id = "C3", Name = "Cell 3", DeviceType = DeviceType.IntercomPoint };
            var device = Server(((IPEndPoint)server.LocalEndpoint).Port, node, call);
            try
            {
                CellGuardPersistedConnection.BeginPersistedConnection(device);
                using (var link = server.AcceptTcpClient())
                {
                    var stream = link.GetStream();
                    stream.ReadTimeout = 5000;
                    Assert.Equal("1(_ED-1 CONNECT)", Read(stream));

                    Write(stream, "12(N1 TRY");
                    System.Threading.Thread.Sleep(500);
                    Write(stream, "ING C3)\r");
                    Assert.Equal("12", Read(stream));
                    host.WaitForState(call.ID, DeviceState.Busy);
                }
            }
            finally
            {
                CellGuardPersistedConnection.StopPersistedConnection(device.ID);
                server.Stop();
            }
        }

        private static string Read(NetworkStream stream)
        {
            var buffer = new byte[256];
            return Encoding.ASCII.GetString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
        }

        private static void Write(NetworkStream stream, string text)
        {
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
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
