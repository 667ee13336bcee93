using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>Call proxy: the integration server's context (Server.ServerContext).</summary>
    internal static class SingletonToken038
    {
        internal static IntegrationServerContext Call() => Server.ServerContext;
        internal static IntegrationServerContext c6d42727a81d8ac7743b18d76d716f596() => Server.ServerContext;
    }

    /// <summary>Call proxy: the server context's database manager (IntegrationServerContext.DbOrmContext).</summary>
    internal static class SharedHolder0602
    {
        internal static DatabaseManager Invoke(IntegrationServerContext context) => context.DbOrmContext;
        internal static DatabaseManager cb0e0a2ef5edde80d05008e5d2bce0aad(IntegrationServerContext context) => context.DbOrmContext;
    }

    /// <summary>Call proxy: the server instance a database manager runs as (DatabaseManager.ServerInstance).</summary>
    internal static class Sentinel53
    {
        internal static ServerInstance Invoke(DatabaseManager manager) => manager.ServerInstance;
        internal static ServerInstance cb0e0a2ef5edde80d05008e5d2bce0aad(DatabaseManager manager) => manager.ServerInstance;
    }

    /// <summary>Call proxy: a server instance's actor (ServerInstance.Actor).</summary>
    internal static class SentinelJay
    {
        internal static Actor Invoke(ServerInstance instance) => instance.Actor;
        internal static Actor c6d42727a81d8ac7743b18d76d716f596(ServerInstance instance) => instance.Actor;
        internal static Actor cb0e0a2ef5edde80d05008e5d2bce0aad(ServerInstance instance) => instance.Actor;
    }

    /// <summary>Call proxy: a database manager's message bus (DatabaseManager.MessagingServices).</summary>
    internal static class EventBusProvider
    {
        internal static IMessagingServices Invoke(DatabaseManager manager) => manager.MessagingServices;
        internal static IMessagingServices cb0e0a2ef5edde80d05008e5d2bce0aad(DatabaseManager manager) => manager.MessagingServices;
    }

    /// <summary>Call proxy: sends a message to every server on the bus (IMessagingServices.BroadcastMessage).</summary>
    internal static class MessageSender
    {
        internal static void Invoke(IMessagingServices bus, Message message) => bus.BroadcastMessage(message);
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IMessagingServices bus, Message message) => bus.BroadcastMessage(message);
    }
}
