using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using SaltoPlugin;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The lock plug-in (056) through its host and description against a lock server on 127.0.0.1 that speaks
    /// the SHIP framing: a request is its length in ten characters and the XML; a reply is "STP/00/length/" and
    /// the XML.
    /// </summary>
    public class SaltoPluginTests
    {
        private const string NoAuditTrail = "<RequestResponse><Params><SaltoDBAuditTrail /></Params></RequestResponse>";

        /// <summary>The host, also keeping the events the plug-in raises and each device's states (the plug-in's timer starts every assigned device).</summary>
        private class EventHost : SaltoTestSupport.Host, IHostInterface
        {
            private readonly List<EventData> m_events = new List<EventData>();
            private readonly List<(Guid, DeviceState, string)> m_states = new List<(Guid, DeviceState, string)>();
            public string SavedState;
            void IHostInterface.RaiseEvent(EventData data) { lock (m_events) m_events.Add(data); }
            void IHostInterface.NotifyState(Guid deviceId, DeviceState state, string status) { lock (m_states) m_states.Add((deviceId, state, status)); }
            public List<EventData> Events(DeviceInfo device) { lock (m_events) return m_events.Where(e => e.Device?.ID == device.ID).ToList(); }
            public List<(DeviceState, string)> States(DeviceInfo device) { lock (m_states) return m_states.Where(s => s.Item1 == device.ID).Select(s => (s.Item2, s.Item3)).ToList(); }
            string IHostInterface.RetrieveStateCache(Guid deviceId) => SavedState;
        }

        /// <summary>The program's start: the description loaded through its host, the device assigned and its persisted connection begun.</summary>
        private static (SaltoPluginDescription, DeviceInfo, SaltoPersistedConnection.SaltoInstance) Start(EventHost host, int port, SaltoTestSupport.TestApi api, Guid deviceId = default(Guid))
        {
            var description = (SaltoPluginDescription)new SaltoPluginHost().GetPluginDescriptors().Single();
            description.Initialize(host);
            var data = new SaltoGenericDeviceData { Address = "127.0.0.1", Port = port };
            var device = new DeviceInfo { ID = deviceId == Guid.Empty ? Guid.NewGuid() : deviceId, Name = "Locks", DeviceType = DeviceType.IQ8xKS, Attributes = IntegrationSerializeHelper.SerializeItem(data) };
            description.AssignDeviceIntegritiAPI(device, api);
            description.BeginPersistedConnection(device);
            Assert.True(WaitFor(() => host.Events(device).Any(e => e.Transition == Transitions.IntegrationStarted)), "the instance did not start");
            return (description, device, SaltoPersistedConnection.GetSaltoInstance(device));
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (var until = DateTime.UtcNow.AddSeconds(20); DateTime.UtcNow < until; Thread.Sleep(50))
                if (condition()) return true;
            return false;
        }

        /// <summary>A lock-server controller with one door that the lock server knows as D1.</summary>
        private static Door AddDoor(SaltoTestSupport.TestApi api, Guid deviceId)
        {
            var controller = new SaltoController(7);
            var door = new Door(controller, 1) { Name = "Front door" };
            api.Save(controller);
            api.Save(door);
            api.Save(new ThirdPartyEntityId { ID = Guid.NewGuid(), Entity_ID = door.ID, IntegratedDevice_ID = deviceId, ThirdPartyId = "D1" });
            return door;
        }

        [Fact]
        public void PersistedConnectionStartsThroughTheDescriptionAndStops()
        {
            var host = new EventHost();
            using (var server = new SaltoTestSupport.LockServer(request => "<RequestResponse><Exception><Code>7</Code><Message>No audit trail</Message></Exception></RequestResponse>"))
            {
                var (description, device, instance) = Start(host, server.Port, new SaltoTestSupport.TestApi());

                // Framed SHIP XML asks for the newest audit entry; the server's error keeps the event manager from starting.
                Assert.StartsWith("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><Root><Target>DBAudit</Target><Attributes><cnt>1</cnt><lfiu>1</lfiu>", server.Requests.Single());
                Assert.True(instance.EntityManager.Started);
                Assert.False(instance.EventManager.Running);
                Assert.Contains(host.States(device), s => s.Item1 == DeviceState.Active && s.Item2.EndsWith("Entity Manager Online, Event Manager Could not get last task ID"));

                description.StopPersistedConnection(device.ID);
                Assert.Equal((DeviceState.Inactive, "Connection Stopped"), host.States(device).Last());
                Assert.Null(instance.Connection);
            }
        }

        private const string DoorStatus = "<RequestResponse><Params><OnlineDoorStatusList><OnlineDoorStatus><DoorID>D1</DoorID><CommStatus>1</CommStatus><DoorStatus>2</DoorStatus></OnlineDoorStatus></OnlineDoorStatusList></Params></RequestResponse>";

        private static string AuditTrail(params (int id, int operation)[] entries) =>
            "<RequestResponse><Params><SaltoDBAuditTrail>" + string.Concat(entries.Select(e =>
                $"<SaltoDBAuditTrailEvent><EventID>{e.id}</EventID><EventDateTime>2024-01-02 03:04:05</EventDateTime><DoorID>D1</DoorID><SubjectType>1</SubjectType><Operation>{e.operation}</Operation><IsExit>false</IsExit></SaltoDBAuditTrailEvent>"))
            + "</SaltoDBAuditTrail></Params></RequestResponse>";

        [Fact]
        public void AuditTrailEntryIsRaisedOnTheHostAndRefreshesTheDoorsStatus()
        {
            // A restart: the state the plug-in saved holds the last entry it handled.
            var host = new EventHost { SavedState = IntegrationSerializeHelper.SerializeItem(new SaltoStateData { LastEventID = 5, HasPerformedIDMigration = true }) };
            var api = new SaltoTestSupport.TestApi();
            var deviceId = Guid.NewGuid();
            using (var server = new SaltoTestSupport.LockServer(request =>
                request.Contains("DBAudit") ? AuditTrail((5, 33), (6, 33))
                : request.Contains("Online.DoorStatus") ? DoorStatus : NoAuditTrail))
            {
                var door = AddDoor(api, deviceId);
                var (description, device, instance) = Start(host, server.Port, api, deviceId);

                Assert.True(WaitFor(() => instance.DoorStatusMonitor?.DoorStatuses.ContainsKey("D1") == true));
                var raised = host.Events(device).Single(e => e.EntityID == door.ID);
                Assert.Equal("1st door-held-open started for Device Front door", raised.Message.Substring(raised.Message.IndexOf("1st")));
                Assert.Equal((Transitions)(int)ReviewBase.Transitions.PanelSubsystemWarningStarted, raised.Transition);
                Assert.Equal(2, instance.DoorStatusMonitor.DoorStatuses["D1"].DoorStatus);
                Assert.Equal(6, instance.StateData.LastEventID);
                lock (server.Requests) Assert.Contains("<fiu>5</fiu>", server.Requests[0]);
                description.StopPersistedConnection(device.ID);
            }
        }

        [Fact]
        public void DoorActionOpensTheControllersDoorAndAsksForItsStatus()
        {
            var host = new EventHost();
            var api = new SaltoTestSupport.TestApi();
            var deviceId = Guid.NewGuid();
            using (var server = new SaltoTestSupport.LockServer(request =>
                request.Contains("Online.DoorAction.Open") ? "<RequestResponse><Params><OnlineDoorActionResultList><OnlineDoorActionResult><DoorID>D1</DoorID><ErrorCode>0</ErrorCode></OnlineDoorActionResult></OnlineDoorActionResultList></Params></RequestResponse>"
                : request.Contains("Online.DoorStatus") ? DoorStatus : NoAuditTrail))
            {
                var door = AddDoor(api, deviceId);
                var (description, device, instance) = Start(host, server.Port, api, deviceId);
                var otherControllersDoor = NaturalKey.Create((ushort)(door.ControllerID + 1), EntityType.Door, 1);

                var action = new IntegratedDeviceControllerDoorAction
                {
                    Action = IntegratedDeviceControllerActionType.ExitRequired,
                    DoorActionLength = TimeSpan.FromSeconds(5),
                    DeviceIds = new List<long> { door.ID, otherControllersDoor },
                    DeviceController = new IntegratedDeviceControllerLink { DeviceController = new IntegratedDeviceControllerInfo { Id = door.ControllerID } },
                };

                Assert.Equal(0, description.InvokeControllerAction(device, action));
                lock (server.Requests) Assert.Contains(server.Requests, r => r.Contains("<Function>Online.DoorAction.Open</Function><Parameters><EntityList><Entity>D1</Entity></EntityList>"));
                Assert.Equal(2, instance.DoorStatusMonitor.DoorStatuses["D1"].DoorStatus);
                description.StopPersistedConnection(device.ID);
            }
        }
    }
}
