using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using AiphonePlugin;
using AiphonePlugin.PluginDescription;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    public class AiphonePluginTests
    {
        /// <summary>The host side the plug-in reports to; it has no licence to hand out.</summary>
        private class TestHost : IHostInterface
        {
            public readonly List<EventData> Events = new List<EventData>();
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { lock (Events) Events.Add(data); }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        private static (AiphonePluginDescription, TestHost) Load()
        {
            var description = (AiphonePluginDescription)new AiphonePluginHost().GetPluginDescriptors().Single();
            var host = new TestHost();
            description.Initialize(host);
            // Connections read the program's version from its entry assembly, which the test runner has none of.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (bool?)false);
            return (description, host);
        }

        private static DeviceInfo Intercom(ushort port)
        {
            var data = new AiphoneIntercomData { MasterStationAddress = "127.0.0.1", Port = port };
            return new DeviceInfo { ID = Guid.NewGuid(), Name = "Master", DeviceType = DeviceType.IntercomController, Attributes = IntegrationSerializeHelper.SerializeItem(data) };
        }

        [Fact]
        public void DescriptionOffersTheEventTransitionsAndTheNineCommandsOnTheIntercom()
        {
            var (description, _) = Load();

            var transitions = description.GetSupportedTransitions();
            Assert.Contains(Transitions.Unlocked, transitions);
            Assert.Contains(Transitions.HistoryRecord, transitions);
            Assert.Equal(9, description.GetCommands(new DeviceInfo { DeviceType = DeviceType.IntercomController }).Count);
        }

        [Fact]
        public void PersistedConnectionNeedsTheVersionLicence()
        {
            var (description, _) = Load();
            var device = Intercom(FreePort());

            Assert.ThrowsAny<Exception>(() => description.BeginPersistedConnection(device));
            Assert.False(AiphonePersistedConnection.PersistedConnectionEnabled(device.ID));
        }

        [Fact]
        public void DoorReleaseMessageFromTheMasterStationRaisesUnlocked()
        {
            var (_, host) = Load();
            var port = FreePort();
            var device = Intercom(port);
            // Behind the version licence: the connection the description starts once licensed.
            AiphonePersistedConnection.BeginPersistedConnection(device);
            try
            {
                // Header: priority 1, program type A (door release), last packet (2); body: door release valid.
                var message = new string('0', 328).ToCharArray();
                "0001".CopyTo(0, message, 16, 4);
                message[24] = 'A';
                message[25] = '2';
                message[200] = '1';
                using (var client = new TcpClient("127.0.0.1", port))
                {
                    var stream = client.GetStream();
                    stream.Write(Encoding.ASCII.GetBytes(message), 0, message.Length);
                    stream.Read(new byte[328], 0, 328);
                }
                for (var i = 0; i < 100 && !Raised(host, Transitions.Unlocked); i++) Thread.Sleep(50);

                Assert.True(Raised(host, Transitions.Unlocked));
                Assert.Contains(host.Events, e => e.Transition == Transitions.Initialized);
            }
            finally
            {
                AiphonePersistedConnection.StopPersistedConnection(device.ID);
            }
        }

        private static bool Raised(TestHost host, Transitions transition)
        {
            lock (host.Events) return host.Events.Any(e => e.Transition == transition);
        }

        private static ushort FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = (ushort)((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
