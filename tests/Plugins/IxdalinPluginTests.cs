using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IxdalinPlugin;
using IxdalinPlugin.PluginDescription;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The VMS plug-in (053) as a host loads it. The vendor SDKs are stand-ins (stubs/Ixdalin) that
    /// reach no VMS server and no camera, so each job here ends where the SDK reports that.
    /// </summary>
    public class IxdalinPluginTests
    {
        /// <summary>The host side the plug-in reports to; it has no licence to hand out.</summary>
        private class TestHost : IHostInterface
        {
            public readonly List<EventData> Events = new List<EventData>();
            public readonly List<(Guid, DeviceState, string)> States = new List<(Guid, DeviceState, string)>();
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { lock (Events) Events.Add(data); }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { lock (States) States.Add((deviceId, state, status)); }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        private readonly TestHost host = new TestHost();
        private readonly IxdalinPluginDescription description;
        private readonly DeviceInfo recorder;
        private readonly DeviceInfo camera;

        public IxdalinPluginTests()
        {
            description = (IxdalinPluginDescription)new IxdalinPluginHost().GetPluginDescriptors().Single();
            description.Initialize(host);
            // Connections read the program's version from its entry assembly, which the test runner has none of.
            typeof(TransitionHelpers).GetField("useLegacyEventProperties", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, (bool?)false);
            recorder = new DeviceInfo { ID = Guid.NewGuid(), Name = "Recorder", DeviceType = description.RetrieveNewDeviceType() };
            recorder.Attributes = description.SerializeDeviceAttributes(recorder, new RecorderConnectionDetails
            {
                ServerAddress = "127.0.0.1", ReplayPort = 5390, Username = "operator", Password = "secret",
            });
            camera = new DeviceInfo
            {
                ID = Guid.NewGuid(), Name = "Gate camera", DeviceType = DeviceType.Camera, ParentDevice = recorder,
                Id = IntegrationSerializeHelper.SerializeItem(new IxdalinInstanceId(Guid.NewGuid(), Guid.NewGuid(), 1)),
                Attributes = IntegrationSerializeHelper.SerializeItem(new IxdalinCameraAttributes { LogicalNumber = 1 }),
            };
        }

        [Fact]
        public void DescriptionOffersTheEventTransitionsAndEachDeviceItsCommands()
        {
            Assert.Equal(new[] { Transitions.OnDeviceStatusChanged, Transitions.OnText1, Transitions.OnRaw }, description.GetSupportedTransitions().ToArray());
            Assert.Equal(new[] { (long)IxdalinCommandType.PtzPreset }, description.GetCommands(camera).Select(c => c.CommandId));
            Assert.Equal(new[] { (long)IxdalinCommandType.VirtualInput, (long)IxdalinCommandType.ControlRelay }, description.GetCommands(recorder).Select(c => c.CommandId));

            // A command's data is stored as the description writes it and read back as its own type.
            var stored = description.SerializePluginObject(new IxdalinControlRelayCommandData { RelayName = "Gate", IsOpen = true });
            var relay = Assert.IsType<IxdalinControlRelayCommandData>(description.GetCommand((long)IxdalinCommandType.ControlRelay, stored));
            Assert.Equal("Gate", relay.RelayName);
            Assert.True(relay.IsOpen);
        }

        [Fact]
        public void RecorderSettingsAreEditedAndStoredWithTheRecorder()
        {
            var details = Assert.IsType<RecorderConnectionDetails>(description.RetrieveAttributesForDefaultEditor(recorder));

            Assert.Equal("127.0.0.1", details.ServerAddress);
            Assert.Equal(5390, details.ReplayPort);
            Assert.Equal(ExportVideoFormat.Mov, details.VideoFormat);
        }

        [Fact]
        public void CommandWithoutAPersistedConnectionGoesToTheRecordersServer()
        {
            var command = description.SerializePluginObject(new IxdalinControlRelayCommandData { RelayName = "Gate", IsOpen = true });

            // The SDK stand-in answers no server, naming the address it was sent to.
            var error = Assert.ThrowsAny<Exception>(() => description.InvokeCommand(recorder, (long)IxdalinCommandType.ControlRelay, command));
            Assert.Contains("http://127.0.0.1:5390/RemoteServerApi/v1", error.Message);
        }

        [Fact]
        public void PersistedConnectionNeedsTheVersionLicence()
        {
            Assert.ThrowsAny<Exception>(() => description.BeginPersistedConnection(recorder));
            Assert.False(IxdalinPersistedConnection.PersistedConnectionEnabled(recorder.ID));
        }

        [Fact]
        public void RecorderThatDoesNotAnswerWaitsForARetryUntilStopped()
        {
            // Behind the version licence: the connection the description starts once licensed.
            IxdalinPersistedConnection.BeginPersistedConnection(recorder);
            try
            {
                Assert.True(IxdalinPersistedConnection.PersistedConnectionEnabled(recorder.ID));
                Assert.Contains(host.Events, e => e.Transition == Transitions.Uninitialized && e.Message.Contains("Recorder"));
                Assert.Contains(host.States, s => s.Item1 == recorder.ID && s.Item2 == DeviceState.Connecting);
            }
            finally
            {
                description.StopPersistedConnection(recorder.ID);
            }
            Assert.False(IxdalinPersistedConnection.PersistedConnectionEnabled(recorder.ID));
        }

        [Fact]
        public void PtzCommandReachesTheCameraThroughTheRecordersSettings()
        {
            var request = new AdvancedCCTVPtzControlRequest(camera, PtzCommand.PanLeft, true);

            // The VideoSDK stand-in connects no camera.
            var error = Assert.ThrowsAny<Exception>(() => description.SendPTZCommand(request));
            Assert.Equal("Camera Gate camera is not connected", error.Message);
        }

        [Fact]
        public void ViewerShowsItsVideoControlAndReportsNoCamera()
        {
            var viewer = Assert.IsType<IxdalinVideoViewer>(description.CreateDeviceConnection(camera));
            using (var panel = new Panel())
            {
                var handle = panel.Handle;
                Assert.True(viewer.InitialiseUI(panel, null));
                Assert.Contains(panel.Controls.Cast<Control>(), c => c is Ixdalin.VideoSDK.AxCameoLib.AxCameo);

                Assert.False(viewer.Connect(true));
                Assert.False(viewer.IsConnected());
                viewer.DestroyConnection();
            }
        }
    }
}
