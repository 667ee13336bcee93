using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon.Communication.RestApi.Models;
using IXLAVO.ORM;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The REST API's virtual card badge (VirtualCardBadgeController.BadgeCard, behind its API key
    /// licence): the badger finds the reader module in PostgreSQL and sends the card read.
    /// </summary>
    public class VirtualCardBadgerPostgreSqlTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public VirtualCardBadgerPostgreSqlTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        private sealed class Bus : IMessagingServices
        {
            public readonly List<Message> Sent = new List<Message>();
            public event EventHandler<MessageReceivedEventArgs> MessageReceived { add { } remove { } }
            public void Initialize() { }
            public void Start() { }
            public void Stop() { }
            public void BroadcastMessage(Message message) => Sent.Add(message);
            public void BroadcastMessages(IEnumerable<Message> messages) => Sent.AddRange(messages);
            public void AnswerRequest(RequestFilterMessage request, Message answer) => Sent.Add(answer);
            public void Dispose() { }
        }

        [Fact]
        public void BadgeOnAReaderModuleSendsTheCardReadToItsReader()
        {
            var site = new SiteKeyword { Name = "Head office" };
            var controller = new Controller(7) { Name = "Main controller", Site = site };
            var module = new ReaderModule(controller, 2) { Name = "Front reader" };
            using (ISession session = _db.Manager.GetSession())
            {
                session.Save(site);
                session.Save(controller);
                session.Save(module);
            }

            var options = new BadgeCardOptions { CardData = Convert.ToBase64String(new byte[] { 0x12, 0x34, 0x56 }), ReaderModuleID = module.ID, ReaderNumber = 2 };
            var badger = new VirtualCardBadger(options, new BadgeCardQueryParams());
            var bus = new Bus();
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver)) { Messaging = bus };
            using (ISession session = _db.Manager.GetSession())
            {
                badger.Initialize(session);
            }
            var result = badger.BadgeCard(manager);

            var read = Assert.IsType<InvokeVirtualCardReadMessage>(Assert.Single(bus.Sent));
            Assert.Equal(module.ID, read.Entity.ID);
            Assert.Equal(2, read.ReaderNumber);
            Assert.Equal(24, read.BitCount);
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56 }, read.CardData);
            Assert.Equal("Attempting to badge 12-34-56 as a ReaderModule on controller 7, reader 2", result.ControllerCommand.CommandDescription);
            Assert.Null(result.AccessReview);
        }
    }
}
