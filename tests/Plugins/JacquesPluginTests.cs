using System;
using System.Linq;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using JacquesPlugin;
using JacquesPlugin.PluginDescription;
using Xunit;

namespace Security.Tests
{
    public class JacquesPluginTests
    {
        /// <summary>The host side the plug-in reports to; it has no licence to hand out.</summary>
        private class TestHost : IHostInterface
        {
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        private static JacquesPluginDescription Load()
        {
            var description = (JacquesPluginDescription)new JacquesPluginHost().GetPluginDescriptors().Single();
            description.Initialize(new TestHost());
            return description;
        }

        private static DeviceInfo Gateway(JacquesPluginDescription description)
        {
            var gateway = new DeviceInfo { ID = Guid.NewGuid(), Id = "HLI1", Name = "Server", DeviceType = DeviceType.IntercomGateway };
            gateway.Attributes = description.SerializeDeviceAttributes(gateway, new JacquesIntercomSystemData { Address = "127.0.0.1", SerialNumber = "HLI1", MonitorCalls = true });
            return gateway;
        }

        [Fact]
        public void DescriptionOffersThePointCommandsAndTheSystemCommands()
        {
            var description = Load();

            var point = description.GetCommands(new DeviceInfo { DeviceType = DeviceType.IntercomPoint }).Select(c => (JacquesCommandType)c.Command).ToList();
            var system = description.GetCommands(new DeviceInfo { DeviceType = DeviceType.IntercomGateway }).Select(c => (JacquesCommandType)c.Command).ToList();

            Assert.Equal(18, point.Count);
            Assert.Contains(JacquesCommandType.ControlDoor, point);
            Assert.DoesNotContain(JacquesCommandType.SetPropertyValue, point);
            Assert.Equal(11, system.Count);
            Assert.Contains(JacquesCommandType.RemoteIntercomSystem, system);
            Assert.DoesNotContain(JacquesCommandType.ControlDoor, system);
            Assert.Equal(typeof(ctlEditJacquesCallCommand), description.RetrieveCommandEditorType((long)JacquesCommandType.AdvancedCallCommand));
        }

        [Fact]
        public void StoredCommandDataComesBackAsItsCommandsType()
        {
            var description = Load();

            var door = description.GetCommand((long)JacquesCommandType.ControlDoor, description.SerializePluginObject(new JacquesBooleanCommandData { Enabled = true }));
            var relay = description.GetCommand((long)JacquesCommandType.ActivateRelay, description.SerializePluginObject(new JacquesBooleanCommandData { Enabled = true }));

            Assert.True(Assert.IsType<JacquesBooleanCommandData>(door).Enabled);
            Assert.IsType<JacquesActivateRelayCommandData>(relay);
        }

        [Fact]
        public void ServerLinkChildRefreshAndCommandsNeedTheVersionLicence()
        {
            var description = Load();
            var gateway = Gateway(description);
            var point = new DeviceInfo { ID = Guid.NewGuid(), Id = "P1", Name = "Gate", DeviceType = DeviceType.IntercomPoint, ParentDevice = gateway };

            Assert.Contains("licensed", Assert.ThrowsAny<Exception>(() => description.BeginPersistedConnection(gateway)).Message);
            Assert.False(JacquesPersistedConnection.PersistedConnectionEnabled(gateway.ID));
            Assert.Contains("licensed", Assert.ThrowsAny<Exception>(() => description.RefreshChildDevices(gateway)).Message);
            Assert.Contains("licensed", Assert.ThrowsAny<Exception>(() => description.UnlockAssociatedDoor(point)).Message);
            Assert.Contains("licensed", Assert.ThrowsAny<Exception>(() => description.InitialiseCall(point)).Message);
        }
    }
}
