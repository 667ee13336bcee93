using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.Util;

// Call proxies of this assembly that need only the framework and IXLAVO.Util: each stands for
// the one call its callers make.
namespace IXLAVO.Integriti.WELLEVIO
{
    // Texts.
    internal static class InstanceHolderSeven { internal static string Invoke(string text) => TS.Translate(text); }
    internal static class InstanceHolderFifteen { internal static string Invoke(string a, string b) => string.Concat(a, b); }
    internal static class InstanceHolderEleven { internal static string Invoke(string format, object arg0) => string.Format(format, arg0); }
    internal static class InstanceHolder108 { internal static string Invoke(string format, object arg0, object arg1) => string.Format(format, arg0, arg1); }
    internal static class InstanceHolderNineteen { internal static string Invoke(string format, object arg0, object arg1, object arg2) => string.Format(format, arg0, arg1, arg2); }
    internal static class SelfHolder50
    {
        internal static string Invoke(string format, params object[] args) => string.Format(format, args);
        internal static string c6d42727a81d8ac7743b18d76d716f596(string format, object[] args) => string.Format(format, args);
    }
    internal static class InstanceHolder38
    {
        internal static bool Invoke(string a, string b) => a == b;
        internal static bool c6d42727a81d8ac7743b18d76d716f596(string a, string b) => a == b;
    }
    internal static class InstanceHolder005 { internal static StringBuilder Invoke() => new StringBuilder(); }
    internal static class LineAppender { internal static StringBuilder Call(StringBuilder sb) => sb.AppendLine(); }
    internal static class InstanceHolder24 { internal static StringBuilder Call(StringBuilder sb, string value) => sb.Append(value); }
    internal static class InstanceHolderThirty { internal static StringBuilder Call(StringBuilder sb, string format, object arg0) => sb.AppendFormat(format, arg0); }
    internal static class SelfHolder26 { internal static string Call(object o) => o.ToString(); }
    internal static class SelfHolder114 { internal static string Invoke(byte[] bytes) => BitConverter.ToString(bytes); }

    // Arrays, types and structure sizes.
    internal static class InstanceHolder072 { internal static void Invoke(Array source, int sourceIndex, Array destination, int destinationIndex, int length) => Array.Copy(source, sourceIndex, destination, destinationIndex, length); }
    internal static class InstanceHolder1112 { internal static void Invoke(Array source, Array destination, int length) => Array.Copy(source, destination, length); }
    internal static class PartitionTable { internal static Type Invoke(RuntimeTypeHandle h) => Type.GetTypeFromHandle(h); }
    internal static class InstanceHolder088 { internal static bool Invoke(Type enumType, object value) => Enum.IsDefined(enumType, value); }
    internal static class InstanceHolder36 { internal static int Invoke(Type t) => Marshal.SizeOf(t); }
    internal static class SelfHolder140 { internal static int Call(IEnumerable<int> values) => values.Count(); }

    // Entity references.
    internal static class SelfHolder138 { internal static ENTITY_ENUM_T Invoke(ref ENTITY_T entity) => entity.TYPE; }
    internal static class EventCounter { internal static void Invoke<T>(ref ENTITY_T entity, T typedEntity) where T : struct => entity.Set(typedEntity); }

    // Exceptions.
    internal static class InstanceHolder12 { internal static Exception Invoke() => new ArgumentException(); }
    internal static class InstanceHolder1012 { internal static Exception Invoke() => new ArgumentException(); }
    internal static class SelfHolder70 { internal static Exception Invoke(string message) => new ArgumentException(message); }

    // Addresses.
    internal static class SelfHolder77 { internal static uint Invoke(byte[] bytes, int startIndex) => BitConverter.ToUInt32(bytes, startIndex); }
    internal static class SelfHolder33 { internal static IPAddress Invoke(long address) => new IPAddress(address); }
    internal static class SelfHolder7 { internal static IPEndPoint Invoke(IPAddress address, int port) => new IPEndPoint(address, port); }
    internal static class InstanceHolder040 { internal static IPAddress Call(IPEndPoint endPoint) => endPoint.Address; }
    internal static class InstanceHolder018 { internal static int Call(IPEndPoint endPoint) => endPoint.Port; }
    internal static class InstanceHolder1202 { internal static byte[] Call(IPAddress address) => address.GetAddressBytes(); }

    // Assembly resolution (AssemblyResolver).
    internal static class InstanceHolder042 { internal static AppDomain c6d42727a81d8ac7743b18d76d716f596() => AppDomain.CurrentDomain; }
    internal static class InstanceHolder127 { internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(AppDomain d, ResolveEventHandler h) => d.ResourceResolve += h; }
    internal static class InstanceHolder145 { internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(AppDomain d, ResolveEventHandler h) => d.AssemblyResolve += h; }
    internal static class InstanceHolder1422 { internal static Assembly c6d42727a81d8ac7743b18d76d716f596() => Assembly.GetExecutingAssembly(); }
    internal static class VideoFeed { internal static Assembly c6d42727a81d8ac7743b18d76d716f596(string name) => Assembly.Load(name); }
    internal static class SelfHolder128 { internal static Assembly c6d42727a81d8ac7743b18d76d716f596(byte[] rawAssembly) => Assembly.Load(rawAssembly); }
    internal static class InstanceHolder80 { internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(ResolveEventArgs args) => args.Name; }
    internal static class InstanceHolder16 { internal static bool cb0e0a2ef5edde80d05008e5d2bce0aad(string a, string b) => a == b; }
    internal static class ManifestResourceReader { internal static Stream cb0e0a2ef5edde80d05008e5d2bce0aad(Assembly a, string name) => a.GetManifestResourceStream(name); }
    internal static class InstanceHolder044 { internal static string[] cb0e0a2ef5edde80d05008e5d2bce0aad(Assembly a) => a.GetManifestResourceNames(); }
    internal static class SelfHolder143 { internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(Assembly a) => a.FullName; }
    internal static class SelfHolder55 { internal static int cb0e0a2ef5edde80d05008e5d2bce0aad(string s, char c) => s.IndexOf(c); }
    internal static class ResetCommand { internal static string cb0e0a2ef5edde80d05008e5d2bce0aad(string s, int start, int length) => s.Substring(start, length); }
    internal static class InstanceHolder031 { internal static string c6d42727a81d8ac7743b18d76d716f596(string s, char oldChar, char newChar) => s.Replace(oldChar, newChar); }

    /// <summary>
    /// Reader of the assembly the obfuscator embeds as an encrypted resource. That resource is not
    /// shipped and is not decoded here, so a read stops with MissingManifestResourceException.
    /// </summary>
    internal static class LicenseCodec
    {
        internal static byte[] ReadPayloadSafe(long seed, Stream stream)
        {
            throw new MissingManifestResourceException("The embedded assembly of " + typeof(LicenseCodec).Assembly.GetName().Name + " is not shipped.");
        }
    }

    // Background work and logging (SafeFireAndForget, FlowControlledChannel).
    internal static class AccessWindow { internal static TaskFactory c6d42727a81d8ac7743b18d76d716f596() => Task.Factory; }
    internal static class InstanceHolder060 { internal static Task cb0e0a2ef5edde80d05008e5d2bce0aad(TaskFactory factory, Action action) => factory.StartNew(action); }
    internal static class TimerBank { internal static Task cb0e0a2ef5edde80d05008e5d2bce0aad(Task task, Action<Task> continuation, TaskContinuationOptions options) => task.ContinueWith(continuation, options); }
    internal static class InstanceHolder014 { internal static AggregateException cb0e0a2ef5edde80d05008e5d2bce0aad(Task task) => task.Exception; }
    internal static class DiagnosticsLog { internal static void c6d42727a81d8ac7743b18d76d716f596(LogLevel level, Exception exception, string format, params object[] args) => Log.WriteException(level, exception, format, args); }
    internal static class InstanceHolder135 { internal static void c6d42727a81d8ac7743b18d76d716f596(LogLevel level, string format, params object[] args) => Log.Write(level, format, args); }
    internal static class ChecksumCalc { internal static T cb0e0a2ef5edde80d05008e5d2bce0aad<T>(WaitableQueue<T> queue, Predicate<T> test) => queue.DequeueIf(test); }
    internal static class InstanceHolder033 { internal static int cb0e0a2ef5edde80d05008e5d2bce0aad<T>(WaitableQueue<T> queue) => queue.Count(); }
    internal static class InstanceHolder1322 { internal static int cb0e0a2ef5edde80d05008e5d2bce0aad<T>(WaitableQueue<T> queue, T item) => queue.Enqueue(item); }
    // The stored start of a channel's sequence numbers (FlowControlledChannel).
    internal static class SelfHolder65 { internal static object c6d42727a81d8ac7743b18d76d716f596(Microsoft.Win32.RegistryKey root, string subKey, string name, object defaultValue) => RegistryHelper.GetValueSetDefault(root, subKey, name, defaultValue); }
    // A window request asks the peer to report back when it takes the frame from its queue (FlowControlledChannel).
    internal static class SelfHolder136 { internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(ChannelRequest request, bool value) => request.DoRequestQueueGetNotification = value; }
}
