using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The integration server's event handlers (030): a plug-in's event on a device triggers the
    /// inputs/outputs associated with that device (ActionTriggerHandler), and a review is made only
    /// for the categories the device is set to record (ReviewEventHandler).
    /// </summary>
    public class IntegrationEventHandlerTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public IntegrationEventHandlerTests(EntityModelPostgreSqlFixture db)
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

        class TransitionPlugin : IPluginDescription, ISpecifySupportedTransitions
        {
            public Guid PluginId { get; } = Guid.NewGuid();
            public string PluginName => "Sensors";
            public void Initialize(IHostInterface hostInterface) { }
            public void Unload() { }
            public DeviceType RetrieveNewDeviceType() => DeviceType.IntercomPoint;
            public Type RetrieveEditorType(DeviceInfo context) => null;
            public string SerializePluginObject(object data) => null;
            public IDeviceConnection CreateDeviceConnection(DeviceInfo deviceInfo) => null;
            public Type RetrieveDeviceConnectionType(DeviceInfo deviceInfo) => null;
            public List<Transitions> GetSupportedTransitions() => new List<Transitions> { Transitions.MotionDetected, Transitions.MotionStopped };
            public List<Transitions> GetEnabledTransitions(DeviceInfo device) => GetSupportedTransitions();
        }

        private (Bus, DatabaseManager, IntercomPointDevice) Setup(Action<IntercomPointDevice> configure, params object[] saveFirst)
        {
            var bus = new Bus();
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver)) { Messaging = bus, ServerInstance = new ServerInstance() };
            Server.ServerContext = new IntegrationServerContext(manager, null);
            var site = new SiteKeyword { Name = "Main site" };
            var point = new IntercomPointDevice { Name = "Gate sensor", Site = site };
            configure(point);
            using (ISession session = manager.GetSession())
            {
                session.Save(site);
                foreach (var o in saveFirst) { if (o is ControllerBase c) c.Site = site; session.Save(o); }
                session.Save(point);
            }
            return (bus, manager, point);
        }

        private static IntegrationEventDetails Event(IntercomPointDevice point, Transitions transition)
        {
            var info = new DeviceInfo { ID = point.ID, DeviceType = DeviceType.IntercomPoint, Name = point.Name };
            return IntegrationEventDetails.FromEventData(new EventData("motion", info, null, transition, Levels.User, DateTimeOffset.Now));
        }

        [Fact]
        public void EventOnADeviceTriggersItsAssociatedAuxiliaryOnItsTriggerTransition()
        {
            var controller = new Controller(1);
            var aux = new Auxiliary(controller, ModuleType.ControlModule, 1, 2);
            var (bus, manager, point) = Setup(p =>
            {
                p.AutoInputTriggers = new List<ReviewBase.Transitions> { ReviewBase.Transitions.Integration_MotionDetected };
                p.AutoInputRestores = new List<ReviewBase.Transitions> { ReviewBase.Transitions.Integration_MotionStopped };
                p.Associations.Add(new RefCCTVCameraEntity(p, aux));
            }, controller);

            new ActionTriggerHandler(manager).ProcessEvent(Event(point, Transitions.MotionDetected));

            var message = Assert.IsType<InvokeActionMessage>(Assert.Single(bus.Sent));
            Assert.Equal(ActionEdgeType.Assert, message.EdgeType);
            using (ISession session = manager.GetSession())
            {
                message.Refresh(session);
                var action = Assert.IsType<TriggerInputAction>(message.Action);
                Assert.Equal(aux.ID, action.Entity.ID);
            }

            bus.Sent.Clear();
            new ActionTriggerHandler(manager).ProcessEvent(Event(point, Transitions.MotionStopped));
            Assert.Equal(ActionEdgeType.DeAssert, Assert.IsType<InvokeActionMessage>(Assert.Single(bus.Sent)).EdgeType);

            bus.Sent.Clear();
            new ActionTriggerHandler(manager).ProcessEvent(Event(point, Transitions.UnknownEvent));
            Assert.Empty(bus.Sent);
        }

        [Fact]
        public void ReviewIsDroppedWhenTheDeviceDoesNotRecordTheEventsCategory()
        {
            var (bus, manager, point) = Setup(p =>
                p.GenerateReviewTransitions = new List<ReviewBase.Transitions> { ReviewBase.Transitions.Integration_MotionStopped });
            var details = Event(point, Transitions.MotionDetected);
            details.SourcePluginDesc = new TransitionPlugin();

            // The manager has no review provider: an event that got past the filter would fail on it.
            new ReviewEventHandler(manager).ProcessEvent(details);
            Assert.Null(manager.CurrentProvider);
        }
    }
}
