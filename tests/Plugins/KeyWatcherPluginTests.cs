using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using KeyWatcherPlugin;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The key-cabinet plug-in (042) through its host and description: the settings editor, the two reservation
    /// commands, the refresh and, behind the licence check, the persisted connection. Its four WCF clients use the
    /// default WSHttpBinding (message security), which Mono's client cannot speak, so every job that needs the server
    /// stops at the connection: the tests take that offline path against a server on 127.0.0.1.
    /// </summary>
    public class KeyWatcherPluginTests : IDisposable
    {
        /// <summary>
        /// Mono's WCF client leaves an ambient transaction on the thread after refusing the session
        /// channel; the database tests that run later on it would enlist in it.
        /// </summary>
        public void Dispose()
        {
            System.Transactions.Transaction.Current = null;
        }

        /// <summary>The host side: no licence, the device states and reviews it is given.</summary>
        private class Host : IHostInterface
        {
            public readonly List<(DeviceState, string)> States = new List<(DeviceState, string)>();
            public readonly List<string> Reviews = new List<string>();
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { lock (Reviews) Reviews.Add(data.Message); }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { lock (States) States.Add((state, status)); }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        /// <summary>The KeyWatcher server's address on 127.0.0.1: it records each request and answers none.</summary>
        private sealed class Server : IDisposable
        {
            private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Task m_serving;
            public int Requests;

            public Server()
            {
                m_listener.Start();
                m_serving = Task.Run(() =>
                {
                    try { while (true) using (var client = m_listener.AcceptTcpClient()) Interlocked.Increment(ref Requests); }
                    catch (Exception) { }
                });
            }

            public int Port => ((IPEndPoint)m_listener.LocalEndpoint).Port;

            public void Dispose()
            {
                m_listener.Stop();
                m_serving.Wait(TimeSpan.FromSeconds(10));
            }
        }

        private static KeyWatcherPluginDescription Load(Host host)
        {
            var description = (KeyWatcherPluginDescription)new KeyWatcherPluginHost().GetPluginDescriptors().Single();
            description.Initialize(host);
            return description;
        }

        /// <summary>A device whose last refresh found the site "North" (3) with one key and one profile.</summary>
        private static DeviceInfo Device(int port)
        {
            var data = new KeyWatcherSystemData();
            data.DeviceData = new KeyWatcherConnectionDetails { Address = "127.0.0.1", Port = port, Username = "admin", TrueTouchPassword = "pw", KeyWatcherSiteName = "North" };
            data.SiteNameToIDMap.Add("North", new SiteDetails("North", 3));
            data.SiteKeyMap.Add(3, new List<KeyDetails> { new KeyDetails("Van 1", 12) });
            return new DeviceInfo { ID = Guid.NewGuid(), Name = "Key cabinets", Attributes = IntegrationSerializeHelper.SerializeItem(data) };
        }

        [Fact]
        public void PersistedConnectionNeedsTheVersionLicence()
        {
            var host = new Host();
            var description = Load(host);
            var device = Device(1);
            description.AssignDeviceIntegritiAPI(device, null);

            Assert.ThrowsAny<Exception>(() => description.BeginPersistedConnection(device));
            Assert.DoesNotContain(host.States, s => s.Item2.Contains("Provisioning"));
            description.StopPersistedConnection(device.ID);
        }

        [Fact]
        public void SettingsEditorKeepsTheRefreshedSitesAndKeys()
        {
            var description = Load(new Host());
            var device = Device(3005);

            var settings = (KeyWatcherConnectionDetails)description.RetrieveAttributesForDefaultEditor(device);
            Assert.Equal("North", settings.KeyWatcherSiteName);
            settings.Port = 3010;
            device.Attributes = description.SerializeDeviceAttributes(device, settings);

            var data = IntegrationSerializeHelper.DeserializeItem<KeyWatcherSystemData>(device.Attributes);
            Assert.Equal(3010, data.DeviceData.Port);
            Assert.Equal(3, data.SiteNameToIDMap["North"].ID);
            Assert.Equal("Van 1", data.SiteKeyMap[3].Single().Name);
            Assert.Null(description.SerializeDeviceAttributes(device, "not settings"));
        }

        [Fact]
        public void ReservationCommandsAreCheckedAndNeedTheDevicesConnection()
        {
            var host = new Host();
            var description = Load(host);
            var device = Device(1);
            Assert.Equal(new long[] { 1, 2 }, description.GetCommands(device).Select(c => c.CommandId));
            var reserve = (ReserveKeyCommandData)description.GetCommand(1, null);
            reserve.User = new SiteUserDetails(5, "Kim", 42);
            reserve.Key = new KeyDetails("Van 1", 12);
            reserve.EndDate = DateTime.Today.AddDays(1);
            var cancel = (CancelReservationsCommandData)description.GetCommand(2, null);
            cancel.Key = reserve.Key;

            Assert.Contains("Personnel", Assert.ThrowsAny<Exception>(() => description.InvokeCommand(device, 1, description.SerializePluginObject(new ReserveKeyCommandData { Key = reserve.Key }))).Message);
            var past = new ReserveKeyCommandData { User = reserve.User, Key = reserve.Key, EndDate = DateTime.Today.AddDays(-1) };
            Assert.Contains("Future", Assert.ThrowsAny<Exception>(() => description.InvokeCommand(device, 1, description.SerializePluginObject(past))).Message);
            var elsewhere = IntegrationSerializeHelper.DeserializeItem<KeyWatcherSystemData>(device.Attributes);
            elsewhere.DeviceData.KeyWatcherSiteName = "South";
            var unrefreshed = new DeviceInfo { ID = device.ID, Attributes = IntegrationSerializeHelper.SerializeItem(elsewhere) };
            Assert.Contains("Site Invalid", Assert.ThrowsAny<Exception>(() => description.InvokeCommand(unrefreshed, 2, description.SerializePluginObject(cancel))).Message);

            // Valid commands reach for the device's persisted connection, which is not started.
            description.AssignDeviceIntegritiAPI(device, null);
            Assert.False(description.InvokeCommand(device, 1, description.SerializePluginObject(reserve)));
            Assert.False(description.InvokeCommand(device, 2, description.SerializePluginObject(cancel)));
            Assert.Equal(2, host.Reviews.Count(r => r.Contains("Cannot Get Connection To KeyWatcher")));
            description.StopPersistedConnection(device.ID);
        }

        [Fact]
        public void RefreshWithNoAnsweringServerKeepsTheStoredSites()
        {
            using (var server = new Server())
            {
                var description = Load(new Host());
                var device = Device(server.Port);
                string before = device.Attributes;

                Assert.ThrowsAny<Exception>(() => description.RefreshDevice(device));
                Assert.Equal(before, device.Attributes);
            }
        }

        [Fact]
        public void PersistedConnectionBehindTheLicenceReportsTheServerUnreachableAndReleasesIt()
        {
            using (var server = new Server())
            {
                var host = new Host();
                var description = Load(host);
                var device = Device(server.Port);
                description.AssignDeviceIntegritiAPI(device, new SinePluginTests.TestApi());
                var instances = (System.Collections.IDictionary)typeof(KeyWatcherPluginDescription).GetField("mDeviceConnections", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
                var instance = (KeyWatcherPluginDescription.KeyWatcherInstance)instances[device.ID];

                Assert.False(instance.Start());
                Assert.Null(instance.Connection);
                // The session's offline state (Mono refuses the binding's secure session channel) reaches the device's status.
                Assert.Contains(host.States, s => s.Item1 == DeviceState.NA && s.Item2.StartsWith("Status: "));
                Assert.Equal((DeviceState.NA, "Failed to initialise keywatcher connection, see error event log message"), host.States.Last());
                description.StopPersistedConnection(device.ID);
            }
        }

        [Fact]
        public void CabinetTransactionsAreDescribedWithTheirBoardKeyBoxAndSlot()
        {
            var host = new Host();
            Load(host);
            var data = IntegrationSerializeHelper.DeserializeItem<KeyWatcherSystemData>(Device(1).Attributes);
            data.DeviceData.KeyWatcherSiteName = "Unrefreshed";
            var status = new KeyWatcherPluginDescription.ConnectionStatus(Guid.NewGuid());
            var monitor = new KeyWatcherEventLogMonitor(null, new DeviceInfo(), data, host, status, new LoggingOracle("KeyWatcher", host), null);
            var removed = new KeyWatcherPlugin.KWReporting.MW_TransKey { mEventCode = (int)KeyWatcherPlugin.KWReporting.KWEventCodes.EVENT_KEY_REMOVE, mSiteID = 3, mUser1ID = -1, mKeyNo = 12, mBoxNo = 1, mSlotNo = 4, mEventCategory = 2 };

            Assert.Equal("Key Remove. Board: North. Key: 12. Box: 1. Slot: 4", monitor.TransactionToString(removed));
            Assert.False(monitor.IsAlarm(removed));
            removed.mEventCategory = 4;
            Assert.True(monitor.IsAlarm(removed));
            monitor.Shutdown();
        }
    }
}
