using System;
using System.Collections.Generic;
using System.Linq;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// Jobs of the integration server's engine (030): an intercom plug-in's queue update goes out
    /// on the bus as one IntercomQueueChangedMsg; integration events start the scheduled tasks
    /// whose trigger names the event's device and transition.
    /// </summary>
    public class IntegrationEngineTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public IntegrationEngineTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        class Bus : IMessagingServices
        {
            public readonly List<Message> Sent = new List<Message>();
            public event EventHandler<MessageReceivedEventArgs> MessageReceived;
            public void Initialize() { }
            public void Start() { }
            public void Stop() { }
            public void BroadcastMessage(Message message) { Sent.Add(message); MessageReceived?.Invoke(this, new MessageReceivedEventArgs(message)); }
            public void BroadcastMessages(IEnumerable<Message> messages) { foreach (var m in messages) BroadcastMessage(m); }
            public void AnswerRequest(RequestFilterMessage request, Message answer) => BroadcastMessage(answer);
            public void Dispose() { }
        }

        [Fact]
        public void IntercomQueueUpdateIsPublishedAsTheDevicesWholeQueue()
        {
            var bus = new Bus();
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver)) { Messaging = bus };
            Server.ServerContext = new IntegrationServerContext(manager, null);
            var device = Guid.NewGuid();

            new IntercomQueueNotifier().NotifyQueueUpdate(device, new[]
            {
                new IntercomQueueElement { ElementIdentifer = "call-1", ElementQueueType = QueueType.CallRequest, ElementStationName = "Front gate" },
                new IntercomQueueElement { ElementIdentifer = "call-2", ElementQueueType = QueueType.CallConnected }
            });

            var message = Assert.IsType<IntercomQueueChangedMsg>(Assert.Single(bus.Sent));
            Assert.Equal(device, message.DeviceId);
            var queue = IXLAVO.Util.SerializeHelper.DeserializeItem<List<IntercomQueueData>>(message.QueueChangesSerialized);
            Assert.Equal(new object[] { "call-1", "call-2" }, queue.Select(q => q.ElementId).ToArray());
            Assert.Equal(IntercomQueueType.CallRequest, queue[0].QueueType);
            Assert.Equal("Front gate", queue[0].OriginName);
        }

        class IntercomPlugin : IHasIntercomQueue
        {
            public readonly List<DeviceInfo> Asked = new List<DeviceInfo>();
            public Guid PluginId { get; } = Guid.NewGuid();
            public string PluginName => "Intercom";
            public void Initialize(IHostInterface hostInterface) { }
            public void Unload() { }
            public DeviceType RetrieveNewDeviceType() => DeviceType.IntercomPoint;
            public Type RetrieveEditorType(DeviceInfo context) => null;
            public string SerializePluginObject(object data) => null;
            public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo) => null;
            public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo) => null;
            public void InitialiseQueueMonitoring(IIntercomInterface intercomInterface) { }
            public void RequestCurrentCallQueue(DeviceInfo device) => Asked.Add(device);
        }

        [Fact]
        public void IntercomQueueRequestIsPassedToTheDevicesPlugin()
        {
            var bus = new Bus();
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver)) { Messaging = bus, ServerInstance = new ServerInstance() };
            var plugin = new IntercomPlugin();
            var plugins = new PluginManager();
            plugins.InjectPluginDescriptions(new[] { plugin });
            Server.ServerContext = new IntegrationServerContext(manager, plugins);
            var site = new SiteKeyword { Name = "Main site" };
            var point = new IntercomPointDevice { Name = "Front gate", PluginGuid = plugin.PluginId, Site = site };
            using (ISession session = manager.GetSession())
            {
                session.Save(site);
                session.Save(point);
            }

            using (var listener = new IntercomRequestListener())
            {
                listener.Subscribe();
                bus.BroadcastMessage(new IntercomQueueRequestMsg { DeviceId = Guid.NewGuid() });
                bus.BroadcastMessage(new IntercomQueueRequestMsg { DeviceId = point.ID });
            }
            bus.BroadcastMessage(new IntercomQueueRequestMsg { DeviceId = point.ID });

            var asked = Assert.Single(plugin.Asked);
            Assert.Equal(point.ID, asked.ID);
            Assert.Equal("Front gate", asked.Name);
        }

        [Fact]
        public void ScheduledTriggerMatchesOnlyItsDevicesAndTransitions()
        {
            var locker = new DeviceInfo { ID = Guid.NewGuid(), DeviceType = DeviceType.Locker, Name = "Locker 1" };
            var details = IntegrationEventDetails.FromEventData(new EventData("opened", locker, null,
                Transitions.MotionDetected, Levels.User, DateTimeOffset.Now));
            var trigger = new IntegrationEventTrigger { IntegratedDeviceIds = new List<Guid> { locker.ID } };
            var same = new HashSet<ReviewBase.Transitions> { details.EventType };

            Assert.True(ScheduledIntegrationTriggerHandler.IsTriggerMatch(trigger, details, same));
            Assert.True(ScheduledIntegrationTriggerHandler.IsTriggerMatch(trigger, details, null));
            Assert.False(ScheduledIntegrationTriggerHandler.IsTriggerMatch(trigger, details, new HashSet<ReviewBase.Transitions>()));
            Assert.False(ScheduledIntegrationTriggerHandler.IsTriggerMatch(
                new IntegrationEventTrigger { IntegratedDeviceIds = new List<Guid> { Guid.NewGuid() } }, details, same));
            trigger.Enabled = false;
            Assert.False(ScheduledIntegrationTriggerHandler.IsTriggerMatch(trigger, details, same));
        }
    }
}
