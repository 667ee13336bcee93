using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Util;

namespace Singletons
{
    // Call proxies of the review receiver's connection, each making the one call its callers show.
    // They are nested so that they reach the client's own settings setter, the base's IsStopped
    // setter and the base's Dispose, as the calls they stand for do.
    internal sealed partial class ReviewReceiverClient
    {
        private void DisposeConnection() => base.Dispose();

        private static class SingletonHolder0715 { internal static void Invoke(ReviewReceiverClient client, ReviewReceiverServiceSettings value) => client.Settings = value; }
        private static class SingletonHolder10015 { internal static ReviewReceiverServiceSettings Invoke(ReviewReceiverClient client) => client.Settings; }
        private static class InstanceHolder1066 { internal static CommunicationServiceConnectionSettings Call(ReviewReceiverServiceSettings settings) => settings.ConnectionSettings; }
        private static class SingletonHolder735 { internal static bool Invoke(ReviewReceiverClient client) => client.IsStopped; }
        private static class InstanceHolder484 { internal static void Invoke(ReviewReceiverClient client, bool value) => client.IsStopped = value; }
        private static class SharedHolder139 { internal static void Invoke(ReviewReceiverClient client) => client.DisposeConnection(); }

        /// <summary>The callers do not show the exception type; InvalidOperationException is taken for both.</summary>
        private static class SingletonHolder13411 { internal static Exception Invoke(string message) => new InvalidOperationException(message); }
        private static class SingletonHolder13410 { internal static Exception Invoke(string message) => new InvalidOperationException(message); }

        private static class SharedHolder036 { internal static Thread Invoke(ThreadStart start) => new Thread(start); }
        private static class InstanceHolder1214 { internal static void Call(Thread thread) => thread.Start(); }
        private static class InstanceHolder084 { internal static void Invoke(object lockObject, ref bool taken) => Monitor.Enter(lockObject, ref taken); }
        private static class SingletonHolder142 { internal static void Invoke(object lockObject) => Monitor.Exit(lockObject); }

        private static class ServiceHolder059 { internal static IAsyncResult Call(Stream stream, byte[] buffer, int offset, int count, AsyncCallback callback, object state) => stream.BeginRead(buffer, offset, count, callback, state); }
        private static class InstanceHolder1120 { internal static int Call(Stream stream, IAsyncResult result) => stream.EndRead(result); }
        private static class SingletonHolder0167 { internal static IAsyncResult Call(Stream stream, byte[] buffer, int offset, int count, AsyncCallback callback, object state) => stream.BeginWrite(buffer, offset, count, callback, state); }
        private static class InstanceHolder1072 { internal static void Call(Stream stream, IAsyncResult result) => stream.EndWrite(result); }

        /// <summary>The callers do not show which encoding; the base connection writes UTF-8, so UTF-8 is taken.</summary>
        private static class EncodingHolder { internal static Encoding Invoke() => Encoding.UTF8; }
        private static class SingletonHolder07810 { internal static string Call(Encoding encoding, byte[] bytes, int index, int count) => encoding.GetString(bytes, index, count); }
        private static class SelfHolder055 { internal static byte[] Call(Encoding encoding, string text) => encoding.GetBytes(text); }

        /// <summary>The settings hold escapes as typed (the trailer "\r" is a backslash and an r); they are unescaped before use.</summary>
        private static class DeltaHandle { internal static string Invoke(string text) => Regex.Unescape(text); }
        private static class SingletonHolder0362 { internal static string Call(ReviewReceiverServiceSettings settings) => settings.Header; }
        private static class SingletonHolder0922 { internal static string Call(ReviewReceiverServiceSettings settings) => settings.Trailer; }
        private static class InstanceHolder824 { internal static string Call(ReviewReceiverServiceSettings settings) => settings.AckString; }

        private static class AppendHolder { internal static StringBuilder Call(StringBuilder builder, string text) => builder.Append(text); }
        private static class SingletonHolder1366 { internal static int Invoke(StringBuilder builder, string text) => builder.ToString().IndexOf(text, StringComparison.Ordinal); }
        private static class ServiceHolder037 { internal static int Call(StringBuilder builder) => builder.Length; }
        private static class SharedHolder0692 { internal static StringBuilder Call(StringBuilder builder, int start, int length) => builder.Remove(start, length); }
        private static class SingletonHolder0926 { internal static string Call(StringBuilder builder, int start, int length) => builder.ToString(start, length); }
        private static class StringLength { internal static int Call(string text) => text.Length; }

        private static class MarkerDp { internal static EventArgs<string> Invoke(string message) => new EventArgs<string>(message); }
        private static class ServiceHolder098 { internal static void Call(EventHandler<EventArgs<string>> handler, object sender, EventArgs<string> args) => handler(sender, args); }
    }
}
