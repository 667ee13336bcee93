using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Net;
using System.Reflection;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.Util;

namespace Singletons
{
    // Call proxies of the servers' message bus broker, each making the one call its callers show.
    // They are nested so that they stand beside the broker's private ServerConnection type.
    public partial class MessageBusBroker
    {
        private static class ConnectionListHolder { internal static void Add(List<ServerConnection> list, ServerConnection connection) => list.Add(connection); }
        private static class SelfInstanceHolder061 { internal static int Count(List<ServerConnection> list) => list.Count; }
        private static class ConnectionEnumeratorHolder { internal static List<ServerConnection>.Enumerator GetEnumerator(List<ServerConnection> list) => list.GetEnumerator(); }
        private static class ConnectionMoveNextHolder { internal static bool MoveNext(ref List<ServerConnection>.Enumerator e) => e.MoveNext(); }
        private static class ConnectionCurrentHolder { internal static ServerConnection Current(ref List<ServerConnection>.Enumerator e) => e.Current; }

        private static class InstanceHolder12710 { internal static IPAddress Parse(string text) => IPAddress.Parse(text); }
        private static class InstanceHolder345 { internal static LicenseManager GetLicense(LicenseManager2 manager) => manager.Dimensions; }

        // The server query's expression tree (ServerType == 1, ordered by Heartbeat).
        private static class Singleton037 { internal static ParameterExpression Parameter(Type type, string name) => Expression.Parameter(type, name); }
        private static class InstanceHolder0735 { internal static BinaryExpression Equal(Expression left, Expression right) => Expression.Equal(left, right); }
        private static class InstanceHolder0715 { internal static UnaryExpression Convert(Expression expression, Type type) => Expression.Convert(expression, type); }
        private static class SingletonHolder10715 { internal static MemberExpression Property(Expression expression, MethodInfo getter) => Expression.Property(expression, getter); }
        private static class SingletonHolder1134 { internal static MethodBase FromHandle(RuntimeMethodHandle handle) => MethodBase.GetMethodFromHandle(handle); }
        private static class InstanceHolder10110 { internal static ConstantExpression Constant(object value, Type type) => Expression.Constant(value, type); }

        private static class SingletonHolder21 { internal static bool Remove(List<ServerInstance> list, ServerInstance item) => list.Remove(item); }
        private static class Sentinel63 { internal static IEnumerator<ServerInstance> GetEnumerator(IEnumerable<ServerInstance> items) => items.GetEnumerator(); }
        private static class SingletonHolder1179 { internal static bool Advance(IEnumerator<ServerInstance> e) => e.MoveNext(); }
        private static class InstanceHolder1164 { internal static ServerInstance Current(IEnumerator<ServerInstance> e) => e.Current; }

        private static class SentinelHolder136
        {
            internal static Guid GetGuid(ServerInstance instance) => instance.ID;
            internal static Guid GetKey(ServerInstance instance) => instance.ID;
        }
        private static class Sentinel080 { internal static bool AreEqual(Guid a, Guid b) => a == b; }

        // The RPC connection to another server and its message bus service.
        private static class InstanceHolder1012 { internal static void Disconnect(ClientRPCConnection connection) => connection.Close(); }
        private static class SharedHolder24 { internal static EndPoint GetRemoteEndPoint(ClientRPCConnection connection) => connection.RemoteEndPoint; }
        private static class DualHolder018
        {
            internal static bool IsConnected(ClientRPCConnection connection) => connection.IsConnected;
            internal static bool IsOpen(ClientRPCConnection connection) => connection.IsConnected;
        }
        private static class SingletonHolder0707 { internal static void Connect(ClientRPCConnection connection, IPEndPoint endPoint) => connection.Connect(endPoint); }
        private static class SingletonHolder10011 { internal static void Connect(ClientRPCConnection connection, IPAddress[] addresses, int port) => connection.Connect(addresses, port); }
        private static class SharedHolder050 { internal static void Send(IMessageBusService service, Message message) => service.BroadcastMessage(message); }
        private static class InstanceHolder09910 { internal static void SendAll(IMessageBusService service, IEnumerable<Message> messages) => service.BroadcastMessages(messages); }
        private static class DeltaToken { internal static void Authenticate(IMessageBusService service, RPCMessageBusAuthenticateRequest request) => service.Authenticate(request); }
        private static class SingletonHolder055 { internal static void AddReceivedHandler(IMessageBusService service, EventHandler<RPCMessageBusReceivedEventArgs> handler) => service.MessageReceived += handler; }
        /// <summary>The message sent to check a connection that is already open; the callers do not show its type, a plain Message is taken.</summary>
        private static class ServiceHolder013 { internal static Message Create() => new Message(); }

        // The authentication request: this host's name encrypted, the licence's system info, this machine and the server it calls.
        private static class SharedHolder32 { internal static RPCMessageBusAuthenticateRequest Create() => new RPCMessageBusAuthenticateRequest(); }
        private static class InstanceHolder0649 { internal static EasyCrypto Get() => new EasyCrypto(); }
        private static class Singleton013 { internal static string Get() => Environment.MachineName; }
        private static class CredentialHolder { internal static string Create(EasyCrypto crypto, string text, string key, string iv) => crypto.Encrypt(text, key, iv); }
        private static class InstanceHolder0439 { internal static void SetCredentials(RPCMessageBusAuthenticateRequest request, string hostNameEnc) => request.HostNameEnc = hostNameEnc; }
        private static class SingletonHolder0146 { internal static void SetSystemInfo(RPCMessageBusAuthenticateRequest request, byte[] productKey) => request.ProductKey = productKey; }
        private static class MarkerEa { internal static void SetMachineId(RPCMessageBusAuthenticateRequest request, Guid id) => request.ClientServiceID = id; }
        private static class InstanceHolder02310 { internal static void SetServerId(RPCMessageBusAuthenticateRequest request, Guid id) => request.ServerServiceID = id; }

        private static class StringBuilderText { internal static string ToText(object value) => value.ToString(); }

        // A server's addresses, read in a transaction of its own.
        private static class SingletonHolder04912 { internal static ITransaction BeginTransaction(ISession session, IsolationLevel level) => session.BeginTransaction(level); }
        private static class Holder1353 { internal static void Commit(ITransaction transaction) => transaction.Commit(); }
        private static class InstanceHolder333 { internal static List<IPAddress> Create() => new List<IPAddress>(); }
        private static class SingletonHolder1434 { internal static List<ServerIPAddress> GetIPAddresses(ServerInstance instance) => instance.IPAddresses; }
        private static class InstanceHolder11913 { internal static List<ServerIPAddress>.Enumerator GetEnumerator(List<ServerIPAddress> list) => list.GetEnumerator(); }
        private static class StaticHolder096 { internal static bool MoveNext(ref List<ServerIPAddress>.Enumerator e) => e.MoveNext(); }
        private static class SingletonHolder0779 { internal static ServerIPAddress Current(ref List<ServerIPAddress>.Enumerator e) => e.Current; }
        private static class Holder1003 { internal static string GetAddress(ServerIPAddress address) => address.IPAddress; }
        private static class SentinelHolder079 { internal static bool TryParse(string text, ref IPAddress address) => IPAddress.TryParse(text, out address); }
        private static class SingletonHolder11317 { internal static void Add(List<IPAddress> list, IPAddress address) => list.Add(address); }
        private static class SingletonHolder1007 { internal static IPAddress[] ToArray(List<IPAddress> list) => list.ToArray(); }
    }
}
