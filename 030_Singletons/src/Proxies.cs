using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Common;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Logging;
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
        internal static DatabaseManager c6d42727a81d8ac7743b18d76d716f596(IntegrationServerContext context) => context.DbOrmContext;
    }

    /// <summary>Call proxy: the server instance a database manager runs as (DatabaseManager.ServerInstance).</summary>
    internal static class Sentinel53
    {
        internal static ServerInstance Invoke(DatabaseManager manager) => manager.ServerInstance;
        internal static ServerInstance cb0e0a2ef5edde80d05008e5d2bce0aad(DatabaseManager manager) => manager.ServerInstance;
        internal static ServerInstance c6d42727a81d8ac7743b18d76d716f596(DatabaseManager manager) => manager.ServerInstance;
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

    /// <summary>Call proxy: a server instance's id (ServerInstance.ID).</summary>
    internal static class SingletonToken045
    {
        internal static Guid cb0e0a2ef5edde80d05008e5d2bce0aad(ServerInstance instance) => instance.ID;
    }

    /// <summary>Call proxy: subscribes a handler to the bus (IMessagingServices.MessageReceived +=).</summary>
    internal static class SingletonToken098
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived += handler;
    }

    /// <summary>Call proxy: unsubscribes a handler from the bus (IMessagingServices.MessageReceived -=).</summary>
    internal static partial class SharedHolder025
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived -= handler;
    }

    /// <summary>Call proxy: the message a bus event carries (MessageReceivedEventArgs.Message).</summary>
    internal static class EventArgsExtractor
    {
        internal static Message cb0e0a2ef5edde80d05008e5d2bce0aad(MessageReceivedEventArgs args) => args.Message;
    }

    /// <summary>Call proxy: the device an intercom queue request names (IntercomQueueRequestMsg.DeviceId).</summary>
    internal static class SharedHolder085
    {
        internal static Guid cb0e0a2ef5edde80d05008e5d2bce0aad(IntercomQueueRequestMsg request) => request.DeviceId;
    }

    /// <summary>Call proxy: the server context's plug-ins (IntegrationServerContext.PluginLoader).</summary>
    internal static class SharedHolder1072
    {
        internal static PluginManager cb0e0a2ef5edde80d05008e5d2bce0aad(IntegrationServerContext context) => context.PluginLoader;
    }

    /// <summary>Call proxy: the loaded plug-in of an id (PluginManager.GetInterface).</summary>
    internal static class Sentinel105
    {
        internal static IPluginDescription cb0e0a2ef5edde80d05008e5d2bce0aad(PluginManager plugins, Guid pluginId) => plugins.GetInterface(pluginId);
    }

    /// <summary>Call proxy: the plug-in an integrated device runs on (IntegratedDevice.PluginGuid).</summary>
    internal static class SharedHolder018
    {
        internal static Guid cb0e0a2ef5edde80d05008e5d2bce0aad(IntegratedDevice device) => device.PluginGuid;
    }

    /// <summary>Call proxy: an integrated device's name (IntegratedDevice.Name).</summary>
    internal static class SharedHolder0742
    {
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(IntegratedDevice device) => device.Name;
    }

    /// <summary>Call proxy: Log.Write.</summary>
    internal static class SingletonHolder1312
    {
        internal static void c6d42727a81d8ac7743b18d76d716f596(LogLevel level, string message, object[] args) => Log.Write(level, message, args);
        internal static void Call(LogLevel level, string message, object[] args) => Log.Write(level, message, args);
        // A plug-in's logging level has the same values as the log's.
        internal static void Call(LoggingLevel level, string message, object[] args) => Log.Write((LogLevel)level, message, args);
    }

    /// <summary>Call proxy: asks an intercom plug-in for a device's call queue (IHasIntercomQueue.RequestCurrentCallQueue).</summary>
    internal static class SingletonHolder099
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IHasIntercomQueue plugin, DeviceInfo device) => plugin.RequestCurrentCallQueue(device);
    }

    /// <summary>Call proxy: an integrated device as the plug-ins see it (IntegrationHelper.ConvertDeviceInfo).</summary>
    internal static class SingletonHolder001
    {
        internal static DeviceInfo c6d42727a81d8ac7743b18d76d716f596(IntegratedDevice device) => device.ConvertDeviceInfo();
    }

    /// <summary>Call proxy: the loaded plug-ins (PluginManager.GetPlugins).</summary>
    internal static class SentinelAxolotl
    {
        internal static System.Collections.Generic.IEnumerable<IPluginDescription> cb0e0a2ef5edde80d05008e5d2bce0aad(PluginManager plugins) => plugins.GetPlugins();
    }

    /// <summary>Call proxy: a plug-in's name (IPluginDescription.PluginName).</summary>
    internal static class SharedHolder0402
    {
        internal static string Invoke(IPluginDescription plugin) => plugin.PluginName;
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(IPluginDescription plugin) => plugin.PluginName;
    }
}
