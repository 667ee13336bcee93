using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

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

        /// <summary>The web clients this server takes at once (its ServerInstance's MaximumWebClientConnections).</summary>
        public int WebClientConnectionLimit => ServerInstance.MaximumWebClientConnections;

        /// <summary>The database's system settings record.</summary>
        public static SystemSettings GetSystemSettings(ISession session)
        {
            return session.CreateQuery<SystemSettings>().FirstResult();
        }

        /// <summary>
        /// Registers the server this process runs as: the ServerInstance of this machine and type
        /// is loaded, or made when there is none, its host details and heartbeat are brought up
        /// to date and it becomes ServerInstance.
        /// </summary>
        public void RegisterServer(ServerType serverType)
        {
            using (ISession session = GetSession())
            {
                ServerInstance instance = session.CreateQuery<ServerInstance>()
                    .Where(Filter.And(
                        Filter.Equal(nameof(IXLAVO.Integriti.DbObjects.ServerInstance.HostName), Environment.MachineName),
                        Filter.Equal(nameof(IXLAVO.Integriti.DbObjects.ServerInstance.ServerType), serverType))).FirstResult()
                    ?? new ServerInstance { HostName = Environment.MachineName, ServerType = serverType };
                instance.OSVersion = Environment.OSVersion.VersionString;
                instance.ProcessorCores = Environment.ProcessorCount;
                instance.DotNetVersion = Environment.Version.ToString();
                instance.Heartbeat = DateTime.UtcNow;
                session.Save(instance);
                ServerInstance = instance;
            }
        }
    }
}
