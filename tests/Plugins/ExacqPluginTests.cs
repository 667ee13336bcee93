using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExacqPlugin;
using ExacqPlugin.PluginDescription;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The recorder plug-in (067) through its host and description. The recorder SDK is the
    /// vendor's native library, which is not shipped: every SDK call fails as if no recorder answered.
    /// </summary>
    public class ExacqPluginTests : IDisposable
    {
        private readonly Host host = new Host();
        private readonly IPluginDescription plugin = new ExacqPluginHost().GetPluginDescriptors().Single();
        private readonly DeviceInfo recorder;
        private readonly DeviceInfo camera;

        public ExacqPluginTests()
        {
            plugin.Initialize(host);
            recorder = new DeviceInfo { ID = Guid.NewGuid(), Name = "Recorder", DeviceType = plugin.RetrieveNewDeviceType() };
            recorder.Attributes = ((IUseDefaultConfigurationEditor)plugin).SerializeDeviceAttributes(recorder,
                new ExacqRecorderData { Address = "127.0.0.1", Username = "admin", Password = "secret" });
            camera = new DeviceInfo { ID = Guid.NewGuid(), Id = 3, Name = "Gate", DeviceType = DeviceType.Camera, ParentDevice = recorder };
        }

        public void Dispose() => plugin.Unload();

        [Fact]
        public void QueuedActionsRunInOrderOnOneStaThreadAndAFailureReachesTheWaiter()
        {
            var queue = new ExacqActionThread();
            var ran = new List<string>();
            ApartmentState apartment = ApartmentState.Unknown;

            queue.EnqueueAction(recorder, () => { lock (ran) ran.Add("first"); apartment = Thread.CurrentThread.GetApartmentState(); }, "first");
            var failing = queue.EnqueueAction(recorder, () => throw new InvalidOperationException("no recorder"), "second");
            var last = queue.EnqueueAction(recorder, () => { lock (ran) ran.Add("third"); }, "third");

            Assert.Equal("no recorder", Assert.Throws<InvalidOperationException>(() => failing.WaitForCompletion(10000)).Message);
            Assert.True(last.WaitForCompletion(10000));
            Assert.Equal(new[] { "first", "third" }, ran);
            Assert.Equal(ApartmentState.STA, apartment);
            queue.Shutdown();
        }

        [Fact]
        public void RefreshAndPersistedConnectionAreRefusedWithoutAVersionLicence()
        {
            Assert.Contains("not licensed", Assert.ThrowsAny<Exception>(() => ((IHasChildDevices)plugin).RefreshChildDevices(recorder)).Message);
            Assert.Contains("not licensed", Assert.ThrowsAny<Exception>(() => ((IPersistedConnection)plugin).BeginPersistedConnection(recorder)).Message);
        }

        [Fact]
        public void LoginWithNoRecorderLeavesTheConnectionWaitingToReconnectUntilStopped()
        {
            // Connections read the program's version from its entry assembly, which the test runner has none of.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (bool?)false);
            ExacqPersistedConnection.BeginPersistedConnection(recorder);
            try
            {
                Assert.True(ExacqPersistedConnection.PersistedConnectionEnabled(recorder.ID));
                Assert.Contains(host.States, s => s.Item1 == recorder.ID && s.Item2 == DeviceState.Connecting);
                Assert.Contains(host.Events, e => e.Message.Contains("persisted connection begin failed"));
            }
            finally
            {
                ExacqPersistedConnection.StopPersistedConnection(recorder.ID);
            }
            Assert.False(ExacqPersistedConnection.PersistedConnectionEnabled(recorder.ID));
            Assert.Contains(host.Events, e => e.Message.Contains("persisted connection shut down"));
        }

        [Fact]
        public void RecordersOfferTheSoftTriggerAndCamerasThePresetMove()
        {
            var commands = (ICommandProvider)plugin;
            Assert.Equal(new long[] { 1 }, commands.GetCommands(recorder).Select(c => c.Id));
            Assert.Equal(new long[] { 2 }, commands.GetCommands(camera).Select(c => c.Id));

            var preset = commands.GetCommand(2, plugin.SerializePluginObject(new ExacqPTZPresetCommandData { PTZValue = 4 }));
            Assert.Equal(4u, Assert.IsType<ExacqPTZPresetCommandData>(preset).PTZValue);
            Assert.IsType<ExacqDVRTriggerAlarmCommandData>(commands.GetCommand(1, plugin.SerializePluginObject(new ExacqPTZPresetCommandData())));
        }

        [Fact]
        public void ViewerOpensItsSessionOnTheCamerasRecorder()
        {
            using (var panel = new Panel())
            {
                var handle = panel.Handle;
                var viewer = (ICCTVVideoViewer)plugin.CreateDeviceConnection(camera);
                Assert.True(viewer.InitialiseUI(panel, null));
                Assert.Single(panel.Controls.OfType<Panel>());
                // The recorder's SDK is not shipped: the session cannot be opened.
                Assert.Throws<DllNotFoundException>(() => viewer.Connect(true));
                Assert.False(viewer.IsConnected());
            }
        }

        private class Host : IHostInterface
        {
            public readonly ConcurrentQueue<EventData> Events = new ConcurrentQueue<EventData>();
            public readonly ConcurrentQueue<Tuple<Guid, DeviceState>> States = new ConcurrentQueue<Tuple<Guid, DeviceState>>();
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) => Events.Enqueue(data);
            public void NotifyState(Guid deviceId, DeviceState state, string status) => States.Enqueue(Tuple.Create(deviceId, state));
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }
    }
}
