
namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.Common.Communication;
    using IXLAVO.Logging;
    using IXLAVO.ORM;

    /// <summary>Call proxy: IDisposable.Dispose (sessions, connections).</summary>
    internal static class SingletonHolder595
    {
        internal static void ReleaseEnumerator(IDisposable value) => value.Dispose();
        internal static void Call(IDisposable value) => value.Dispose();
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IDisposable value) => value.Dispose();
    }

    /// <summary>Call proxy: IDisposable.Dispose (sessions, event sinks).</summary>
    internal static class SharedHolder030
    {
        internal static void Invoke(IDisposable value) => value.Dispose();
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IDisposable value) => value.Dispose();
    }

    /// <summary>Call proxy: an entity's ID.</summary>
    internal static partial class EntityIdProvider
    {
        internal static long Call(Entity entity) => entity.ID;
        internal static long Invoke(Entity entity) => entity.ID;
        internal static long Get(Entity entity) => entity.ID;
        internal static long GetId(Entity entity) => entity.ID;
    }

    /// <summary>Call proxy: string.Format with two arguments.</summary>
    internal static class Sentinel1112
    {
        internal static string Call(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
        internal static string Format(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
        internal static string Invoke(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
        internal static string InvokeStatic(string format, object arg0, object arg1) => string.Format(format, arg0, arg1);
    }

    /// <summary>Call proxy: Log.WriteException.</summary>
    internal static class SingletonHolder01312
    {
        internal static void Invoke(LogLevel level, Exception exc, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exc, message, args);
        internal static void Call(LogLevel level, Exception exc, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exc, message, args);
        internal static void Create(LogLevel level, Exception exc, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exc, message, args);
        internal static void InvokeStatic(LogLevel level, Exception exc, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exc, message, args);
        internal static void Log(LogLevel level, Exception exc, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exc, message, args);
        internal static void c6d42727a81d8ac7743b18d76d716f596(LogLevel level, Exception exc, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exc, message, args);
    }

    /// <summary>Call proxy: Log.WriteException.</summary>
    internal static class SingletonToken043
    {
        internal static void Call(LogLevel level, Exception exc, string message, object[] args) => IXLAVO.Logging.Log.WriteException(level, exc, message, args);
        internal static void c6d42727a81d8ac7743b18d76d716f596(LogLevel level, Exception exc, string message, object[] args) => IXLAVO.Logging.Log.WriteException(level, exc, message, args);
    }

    /// <summary>Call proxy: a communication service's settings' Name.</summary>
    internal static class NameResolver
    {
        internal static string Call(CommunicationServiceSettings settings) => settings.Name;
        internal static string Get(CommunicationServiceSettings settings) => settings.Name;
        internal static string Invoke(CommunicationServiceSettings settings) => settings.Name;
        internal static string Resolve(CommunicationServiceSettings settings) => settings.Name;
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(CommunicationServiceSettings settings) => settings.Name;
    }

    /// <summary>Call proxy: a communication service's settings' ID.</summary>
    internal static class SingletonHolder0746
    {
        internal static Guid Call(CommunicationServiceSettings settings) => settings.ID;
        internal static Guid Get(CommunicationServiceSettings settings) => settings.ID;
        internal static Guid Invoke(CommunicationServiceSettings settings) => settings.ID;
        internal static Guid Resolve(CommunicationServiceSettings settings) => settings.ID;
    }

    /// <summary>Call proxy: string.Format with one argument.</summary>
    internal static class SingletonHolder0512
    {
        internal static string CreateConverter(string format, object arg0) => string.Format(format, arg0);
    }

    /// <summary>Call proxy: subscribes a handler to a message bus's MessageReceived.</summary>
    internal static class SharedHolder83
    {
        internal static void AddMessageReceived(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived += handler;
        internal static void Call(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived += handler;
        internal static void Invoke(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived += handler;
        internal static void Subscribe(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived += handler;
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived += handler;
    }

    /// <summary>Call proxy: unsubscribes a handler from a message bus's MessageReceived.</summary>
    internal static class SelfInstanceHolder107
    {
        internal static void Call(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived -= handler;
        internal static void Invoke(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived -= handler;
        internal static void RemoveMessageReceived(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived -= handler;
        internal static void Unsubscribe(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived -= handler;
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IMessagingServices bus, EventHandler<MessageReceivedEventArgs> handler) => bus.MessageReceived -= handler;
    }

    /// <summary>Call proxy: a session provider's message bus.</summary>
    internal static class InstanceHolder1336
    {
        internal static IMessagingServices Call(ISessionProvider provider) => provider.MessagingServices;
        internal static IMessagingServices GetMessenger(ISessionProvider provider) => provider.MessagingServices;
        internal static IMessagingServices Invoke(ISessionProvider provider) => provider.MessagingServices;
        internal static IMessagingServices cb0e0a2ef5edde80d05008e5d2bce0aad(ISessionProvider provider) => provider.MessagingServices;
    }

    /// <summary>Call proxy: the message a bus event carries.</summary>
    internal static class SingletonHolder1395
    {
        internal static Message Call(MessageReceivedEventArgs args) => args.Message;
        internal static Message GetMessage(MessageReceivedEventArgs args) => args.Message;
        internal static Message Invoke(MessageReceivedEventArgs args) => args.Message;
        internal static Message cb0e0a2ef5edde80d05008e5d2bce0aad(MessageReceivedEventArgs args) => args.Message;
    }

    /// <summary>Call proxy: the entity type a data-change message names.</summary>
    internal static class Holder91
    {
        internal static Type Call(DataChangedMessage message) => message.EntityType;
        internal static Type GetObjectType(DataChangedMessage message) => message.EntityType;
        internal static Type GetTypeHandle(DataChangedMessage message) => message.EntityType;
        internal static Type Invoke(DataChangedMessage message) => message.EntityType;
        internal static Type cb0e0a2ef5edde80d05008e5d2bce0aad(DataChangedMessage message) => message.EntityType;
    }

    /// <summary>Call proxy: the current local time.</summary>
    internal static class InstanceHolder733
    {
        internal static DateTime Call() => DateTime.Now;
        internal static DateTime Invoke() => DateTime.Now;
        internal static DateTime c6d42727a81d8ac7743b18d76d716f596() => DateTime.Now;
    }

    /// <summary>Call proxy: string equality.</summary>
    internal static class SingletonHolder0932
    {
        internal static bool Call(string a, string b) => a == b;
        internal static bool Create(string a, string b) => a == b;
        internal static bool Invoke(string a, string b) => a == b;
        internal static bool Matches(string a, string b) => a == b;
    }

    /// <summary>Call proxy: the database manager's server instance.</summary>
    internal static class SingletonHolder1362
    {
        internal static ServerInstance Call(DatabaseManager manager) => manager.ServerInstance;
        internal static ServerInstance GetServer(DatabaseManager manager) => manager.ServerInstance;
        internal static ServerInstance Invoke(DatabaseManager manager) => manager.ServerInstance;
        internal static ServerInstance Resolve(DatabaseManager manager) => manager.ServerInstance;
        internal static ServerInstance cb0e0a2ef5edde80d05008e5d2bce0aad(DatabaseManager manager) => manager.ServerInstance;
    }

    /// <summary>Call proxy: a server instance's actor.</summary>
    internal static class SingletonHolder1236
    {
        internal static Actor Call(ServerInstance server) => server.Actor;
        internal static Actor Resolve(ServerInstance server) => server.Actor;
    }

    /// <summary>Call proxy: TS.Translate.</summary>
    internal static class InstanceHolder0967
    {
        internal static string Create(string text) => IXLAVO.Util.TS.Translate(text);
        internal static string Invoke(string text) => IXLAVO.Util.TS.Translate(text);
        internal static string InvokeStatic(string text) => IXLAVO.Util.TS.Translate(text);
        internal static string Translate(string text) => IXLAVO.Util.TS.Translate(text);
        internal static string c6d42727a81d8ac7743b18d76d716f596(string text) => IXLAVO.Util.TS.Translate(text);
    }

    /// <summary>Call proxy: object.GetType.</summary>
    internal static class Sentinel23
    {
        internal static Type cb0e0a2ef5edde80d05008e5d2bce0aad(object value) => value.GetType();
    }

    /// <summary>Call proxy: a type's name.</summary>
    internal static class SingletonHolder095
    {
        internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(Type type) => type.Name;
    }
}

namespace Singletons
{
    using System;
    using IXLAVO.Logging;

    /// <summary>Call proxy: TimeSpan.FromMinutes.</summary>
    internal static class SentinelHolder076
    {
        internal static TimeSpan Call(double minutes) => TimeSpan.FromMinutes(minutes);
        internal static TimeSpan Invoke(double minutes) => TimeSpan.FromMinutes(minutes);
    }

    /// <summary>Call proxy: DateTime's subtraction (the span from the second time to the first).</summary>
    internal static class SentinelHolder047
    {
        internal static TimeSpan Call(DateTime a, DateTime b) => a - b;
        internal static TimeSpan Invoke(DateTime a, DateTime b) => a - b;
    }

    /// <summary>Call proxy: a new AutoLog (a timed log scope).</summary>
    internal static class SingletonHolder02011
    {
        internal static AutoLog Call(LogLevel level, string format, object[] args) => new AutoLog(level, format, args);
        internal static AutoLog Invoke(LogLevel level, string format, object[] args) => new AutoLog(level, format, args);
        internal static AutoLog c6d42727a81d8ac7743b18d76d716f596(LogLevel level, string format, object[] args) => new AutoLog(level, format, args);
    }
}

namespace Singletons
{
    using System;
    using IXLAVO.Logging;

    /// <summary>Call proxy: DateTime.Subtract(TimeSpan) on the time given by reference (PeriodicJob staggers its first run this far back).</summary>
    internal static class InstanceHolder0092
    {
        internal static DateTime Invoke(ref DateTime time, TimeSpan span) => time.Subtract(span);
    }

    /// <summary>Call proxy: DateTime minus TimeSpan.</summary>
    internal static class SelfInstanceHolder114
    {
        internal static DateTime Invoke(DateTime time, TimeSpan span) => time - span;
    }

    /// <summary>Call proxy: AutoLog.IgnoreIfShorterThanMS (the timed log is written only when the block took longer).</summary>
    internal static class SingletonHolder0562
    {
        internal static void Execute(AutoLog log, long ms) => log.IgnoreIfShorterThanMS(ms);
        internal static void Invoke(AutoLog log, long ms) => log.IgnoreIfShorterThanMS(ms);
    }

    /// <summary>Call proxy: Action.Invoke.</summary>
    internal static class InstanceHolder12511
    {
        internal static void Execute(Action action) => action();
    }
}
