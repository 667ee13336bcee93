using System;
using IXLAVO.ORM;
using Scheduling;
using Xunit;

namespace Security.Tests
{
    public class MessageRegistryTests
    {
        /// <summary>
        /// The scheduler's reply table keeps a value only for a message registered first, keyed by
        /// the message id; registering again clears it.
        /// </summary>
        [Fact]
        public void KeepsRepliesOnlyForRegisteredMessages()
        {
            var registry = new MessageRegistry();
            var sent = new DataChangedMessage { ID = Guid.NewGuid() };
            var stray = new DataChangedMessage { ID = Guid.NewGuid() };

            registry.Register(sent);
            registry.Update(sent, "reply");
            registry.Update(stray, "stray");

            Assert.Equal("reply", registry.Get(new DataChangedMessage { ID = sent.ID }));
            Assert.Null(registry.Get(stray));

            registry.Register(sent);
            Assert.Null(registry.Get(sent));
        }
    }
}
