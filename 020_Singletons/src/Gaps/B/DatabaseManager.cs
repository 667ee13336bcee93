using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The server's Integriti database manager: the ORM's BaseDBManager with the server instance it
    /// runs as, the review store it writes to and the message bus of the servers
    /// (MessageBroadcaster). The application server (037's IntegritiDbManager) and the integration
    /// server (030's ServerPluginContext) derive from it to name the actor of their changes and
    /// their status text.
    /// </summary>
    public partial class DatabaseManager : BaseDBManager
    {
        public DatabaseManager(ORMConfiguration config) : base(config)
        {
        }

        /// <summary>Set by the server that owns this manager (037 sets it in its constructor).</summary>
        public bool IsServerSide { get; set; }

        public ServerInstance ServerInstance { get; set; }

        /// <summary>The servers' message bus (a MessageBroadcaster), handed over by the server that owns this manager.</summary>
        public IMessagingServices Messaging { get; set; }

        public override IMessagingServices MessagingServices => Messaging;

        /// <summary>The actor of the server's own changes; none here, a derived server names one.</summary>
        protected virtual Actor GetServerActor(ISession session)
        {
            return null;
        }

        public virtual string GetStatusText()
        {
            return string.Empty;
        }
    }
}
