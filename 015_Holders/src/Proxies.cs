using System;
using IXLAVO.Logging;

// Call proxies of the controller server: each stands for the one call its callers make.
namespace Holders
{
    // The smaller of the wanted and the available byte counts (CircularByteBuffer).
    internal static class InternalSingletonHolder113 { internal static int Run(int a, int b) => Math.Min(a, b); }
    // Copies count bytes from source[sourceOffset] to destination[destinationOffset] (CircularByteBuffer).
    internal static class Meadow { internal static void Run(byte[] destination, int destinationOffset, byte[] source, int sourceOffset, int count) => Buffer.BlockCopy(source, sourceOffset, destination, destinationOffset, count); }
    // PortIdentity's hash and equality of its serial number and port.
    internal static class HashCodes { internal static int Hash(string value) => value.GetHashCode(); }
    internal static class Strings { internal static bool AreEqual(string a, string b) => string.Equals(a, b); }
    // The firmware update's status texts, translated for the operator.
    internal static class TranslateHolder { internal static string InvokeStatic(string text) => IXLAVO.Util.TS.Translate(text); }
    // The data store's server instance, and that instance's actor (ActorCacheStore's fallback actor).
    internal static class ServerInstanceFinder { internal static IXLAVO.Integriti.DbObjects.ServerInstance Find(Singletons.DatabaseManager store) => store.ServerInstance; }
    internal static class Holder0252 { internal static IXLAVO.Integriti.DbObjects.Actor Find(IXLAVO.Integriti.DbObjects.ServerInstance server) => server.Actor; }
    // A format with two arguments (the basic-info reader's software version, the debugger check's message).
    internal static class StringFormatter { internal static string Invoke(string format, object first, object second) => string.Format(format, first, second); }
}

namespace IR
{
    /// <summary>The port monitor's and polling service's log calls, joined to IXLAVO.Logging's Log.</summary>
    internal static class LogicAPI
    {
        internal static void Log(LogLevel level, string message, params object[] args) => IXLAVO.Logging.Log.Write(level, message, args);
        internal static void Log(LogLevel level, Exception exception, string message, params object[] args) => IXLAVO.Logging.Log.WriteException(level, exception, message, args);
    }
}
