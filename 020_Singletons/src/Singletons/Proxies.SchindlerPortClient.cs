using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using Action = System.Action;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Singletons
{
    // Call proxies of SchindlerPortClient (the PORT event stream over a web socket); each hides one call.

    internal static partial class CertificateSubjectProxy { internal static string Call(X509Certificate2 c) => c.Subject; }
    /// <summary>Not pinned down by the callers: a second certificate text logged after the subject (taken as the thumbprint).</summary>
    internal static partial class SingletonHolder0032 { internal static string Call(X509Certificate2 c) => c.Thumbprint; }
    internal static partial class ComponentSlot029 { internal static bool Invoke(string a, string b, StringComparison comparison) => string.Equals(a, b, comparison); }
    internal static partial class ComponentSlot034 { internal static JToken Invoke(string value) => new JValue(value); }
    internal static partial class SingletonHolder942 { internal static JToken Invoke(bool value) => new JValue(value); }
    internal static partial class SingletonHolder565 { internal static JObject Invoke() => new JObject(); }
    internal static partial class SingletonHolder0399 { internal static void Call(JObject o, string name, JToken value) => o[name] = value; }
    internal static partial class InstanceHolder0389 { internal static JToken Call(JObject o, string name) => o[name]; }
    internal static partial class InstanceHolder0152 { internal static string Call(JObject o, Formatting formatting, JsonConverter[] converters) => o.ToString(formatting, converters); }
    internal static partial class JsonParseProxy { internal static JObject Invoke(string text) => JObject.Parse(text); }
    internal static partial class ComponentSlot047 { internal static int Call(List<LiftCar> list) => list.Count; }
    internal static partial class SingletonHolder007 { internal static int Call(List<LiftFloor> list) => list.Count; }
    internal static partial class InstanceHolder0128 { internal static int Call(ConcurrentDictionary<string, LiftFloor> map) => map.Count; }
    internal static partial class IdListCountProxy { internal static int Call(List<long> ids) => ids.Count; }
    internal static partial class ComponentSlot059 { internal static long Invoke(ThirdPartyEntityId id) => id.Entity_ID; }
    internal static partial class DefaultInstanceHolderAJ { internal static Task Invoke(Action action, object[] args) => Task.Run(() => action.DynamicInvoke(args)); }
    internal static partial class DefaultInstanceHolderAL { internal static CancellationTokenSource Invoke(CancellationToken a, CancellationToken b) => CancellationTokenSource.CreateLinkedTokenSource(a, b); }
    internal static partial class Delay { internal static TimeSpan Invoke(double seconds) => TimeSpan.FromSeconds(seconds); }
    internal static partial class DialogPresenter { internal static CancellationToken Invoke() => CancellationToken.None; }
    internal static partial class DualHolder131 { internal static void Invoke(CancellationTokenSource source) => source.Cancel(); }
    internal static partial class Holder0813 { internal static void Invoke(CancellationTokenSource source) => source.Dispose(); }
    internal static partial class StaticHolder139 { internal static CancellationTokenSource Invoke() => new CancellationTokenSource(); }
    internal static partial class SingletonHolder224 { internal static CancellationTokenSource Invoke(TimeSpan delay) => new CancellationTokenSource(delay); }
    internal static partial class InstanceHolder023 { internal static CancellationToken Call(CancellationTokenSource source) => source.Token; }
    internal static partial class SharedHolder1222 { internal static bool Call(CancellationTokenSource source) => source.IsCancellationRequested; }
    internal static partial class Holder013 { internal static double Invoke(double x, int y) => Math.Pow(x, y); }
    internal static partial class MinValueProxy { internal static int Invoke(int a, int b) => Math.Min(a, b); }
    internal static partial class MarkerBj { internal static int Invoke(int a, int b) => Math.Max(a, b); }
    internal static partial class StateHolder038 { internal static int Call(Random random, int min, int max) => random.Next(min, max); }
    internal static partial class Holder0633 { internal static void Invoke(SecurityProtocolType protocol) => ServicePointManager.SecurityProtocol = protocol; }
    internal static partial class Holder08 { internal static ClientWebSocket Invoke() => new ClientWebSocket(); }
    internal static partial class SingletonHolder04113 { internal static ClientWebSocketOptions Call(ClientWebSocket socket) => socket.Options; }
    internal static partial class SingletonHolder09312 { internal static void Call(ClientWebSocketOptions options, TimeSpan interval) => options.KeepAliveInterval = interval; }
    internal static partial class SingletonHolder0646 { internal static void Call(ClientWebSocketOptions options, string name, string value) => options.SetRequestHeader(name, value); }
    internal static partial class SharedHolder16 { internal static X509CertificateCollection Call(ClientWebSocketOptions options) => options.ClientCertificates; }
    internal static partial class SingletonHolder0969 { internal static int Call(X509CertificateCollection certificates, X509Certificate2 certificate) => certificates.Add(certificate); }
    internal static partial class SingletonHolder1088 { internal static Task Call(ClientWebSocket socket, Uri uri, CancellationToken token) => socket.ConnectAsync(uri, token); }
    internal static partial class SocketStateProxy { internal static WebSocketState Call(ClientWebSocket socket) => socket.State; }
    internal static partial class SocketCloseProxy { internal static Task Call(ClientWebSocket socket, WebSocketCloseStatus status, string description, CancellationToken token) => socket.CloseAsync(status, description, token); }
    internal static partial class StateHolder075 { internal static void Call(ClientWebSocket socket) => socket.Abort(); }
    internal static partial class SharedHolder032 { internal static void Call(ClientWebSocket socket) => socket.Dispose(); }
    internal static partial class InstanceHolder554 { internal static Task Call(ClientWebSocket socket, ArraySegment<byte> buffer, WebSocketMessageType type, bool endOfMessage, CancellationToken token) => socket.SendAsync(buffer, type, endOfMessage, token); }
    internal static partial class Utf8EncodingProxy { internal static Encoding Invoke() => Encoding.UTF8; }
    internal static partial class SelfHolder055 { internal static byte[] Call(Encoding encoding, string text) => encoding.GetBytes(text); }
    internal static partial class MarkerBm { internal static string Call(SchindlerPORTIntegrationServiceSettings settings) => settings.ClientCertPath; }
    internal static partial class Holder1162 { internal static string Call(SchindlerPORTIntegrationServiceSettings settings) => settings.CertificatePassword; }
    internal static partial class SelfInstanceHolder035 { internal static string Call(SchindlerPORTIntegrationServiceSettings settings) => settings.WebsocketURI; }
    internal static partial class Holder1242 { internal static Uri Invoke(string text) => new Uri(text); }
    internal static partial class InstanceHolder0779 { internal static bool Call(CertificateLoader.CertificateLoadResult result) => result.Success; }
    internal static partial class SingletonHolder0510 { internal static X509Certificate2 Call(CertificateLoader.CertificateLoadResult result) => result.ClientCertificate; }
    internal static partial class SingletonHolder0615 { internal static string Call(CertificateLoader.CertificateLoadResult result) => result.ErrorMessage; }
    internal static partial class TokenHolder139 { internal static Exception Call(CertificateLoader.CertificateLoadResult result) => result.Exception; }
    internal static partial class SingletonHolder13410 { internal static Exception Invoke(string message) => new Exception(message); }
    internal static partial class Holder74 { internal static IQuery<CustomFieldDefinition> Call(IQuery<CustomFieldDefinition> query, FilterExpression filter) => query.Where(filter); }
    internal static partial class SentinelHolder089 { internal static CustomFieldDefinition Call(IQuery<CustomFieldDefinition> query) => query.FirstResult(); }
    internal static partial class SingletonHolder0695 { internal static IQuery<LiftCar> Call(IQuery<LiftCar> query, FilterExpression filter) => query.Where(filter); }
    internal static partial class SingletonHolder12015 { internal static List<LiftCar> Call(IQuery<LiftCar> query) => query.List(); }
    internal static partial class InstanceHolder12812 { internal static IQuery<LiftFloor> Call(IQuery<LiftFloor> query, FilterExpression filter) => query.Where(filter); }
    internal static partial class SharedHolder1382 { internal static List<LiftFloor> Call(IQuery<LiftFloor> query) => query.List(); }
    internal static partial class MarkerFf { internal static PropertyExpression Invoke(string column, IEnumerable ids) => Filter.AnyOf(column, ids); }
    internal static partial class StaticHolder001 { internal static int Invoke(CustomFieldDefinition definition) => definition.ID; }
    internal static partial class Sentinel108 { internal static bool Invoke(ref int? value) => value.HasValue; }
    internal static partial class TokenHolder019 { internal static int Invoke(ref int? value) => value.Value; }
    internal static partial class SelfHolder120 { internal static CustomValueAccessor Invoke(Entity entity) => entity.CustomFieldAccessor; }
    internal static partial class InstanceHolder0894 { internal static object Call(CustomValueAccessor accessor, int fieldId) => accessor.GetValue(fieldId); }
    internal static partial class StringBuilderText { internal static string Call(object value) => value.ToString(); }
    internal static partial class LiftHolder34
    {
        internal static string Invoke(string text) => text.Trim();
        internal static string Call(string text) => text.Trim();
    }
    internal static partial class InstanceHolder423 { internal static string Call(string text, char[] chars) => text.Trim(chars); }
    internal static partial class InstanceHolder1173 { internal static int Invoke(string text, string value, StringComparison comparison) => text.IndexOf(value, comparison); }
    internal static partial class InstanceHolder0945 { internal static LiftCar.EMSTypes Call(LiftCar car) => car.EMSType; }
    internal static partial class InstanceHolder1018 { internal static bool Call(ConcurrentDictionary<string, LiftCar> map, string key, out LiftCar value) => map.TryGetValue(key, out value); }
    internal static partial class SingletonHolder14015 { internal static bool Call(ConcurrentDictionary<string, LiftFloor> map, string key, out LiftFloor value) => map.TryGetValue(key, out value); }
    internal static partial class InstanceHolder1189 { internal static void Call(ConcurrentDictionary<string, LiftCar> map) => map.Clear(); }
    internal static partial class SingletonHolder0878 { internal static void Call(ConcurrentDictionary<string, LiftFloor> map) => map.Clear(); }
    internal static partial class SingletonHolder324 { internal static void Call(ConcurrentDictionary<string, LiftCar> map, string key, LiftCar car) => map[key] = car; }
    internal static partial class SingletonHolder1025 { internal static void Call(ConcurrentDictionary<string, LiftFloor> map, string key, LiftFloor floor) => map[key] = floor; }
    internal static partial class TokenHolder116 { internal static ControllerBase Call(LiftFloor floor) => floor.Controller; }
    internal static partial class InstanceHolder11110 { internal static bool Invoke(Type a, Type b) => a != b; }
    internal static partial class SingletonHolder356 { internal static bool Invoke(Type a, Type b) => a == b; }
    internal static partial class ServiceHolder139 { internal static List<object> Call(DataChangedMessage message) => message.Identities; }
    internal static partial class SharedHolder60 { internal static Task Invoke(int milliseconds) => Task.Delay(milliseconds); }
    internal static partial class SingletonHolder0235 { internal static void Call(EventHandler handler, object sender, EventArgs e) => handler(sender, e); }
    internal static partial class SingletonHolder04011 { internal static string Invoke(string format, object a, object b, object c) => string.Format(format, a, b, c); }
    internal static partial class SingletonHolder0511 { internal static Task Invoke(Func<Task> work) => Task.Run(work); }
    internal static partial class SingletonHolder0966 { internal static void Call(ReviewBuilder builder, Controller controller) => builder.Controller = controller; }
    internal static partial class SingletonHolder1349 { internal static IEqualityComparer<string> Invoke() => StringComparer.OrdinalIgnoreCase; }
    internal static partial class TabStrip { internal static void Invoke(LogLevel level, string filterKey, Exception ex, string message, object[] args) => Log.WriteExceptionNamed(level, filterKey, ex, message, args); }
    internal static partial class PebbleHandle { internal static void Call(ReviewBuilder b, Actor actor) => b.Actor = actor; }
    internal static partial class ValueHolder138 { internal static void Call(ReviewBuilder b, object value) => b.Object1 = value; }
    internal static partial class InstanceHolder0074 { internal static void Call(ReviewBuilder b, ReviewBase.Levels level) => b.Level = level; }
    internal static partial class SharedHolder113 { internal static void Call(ReviewBuilder b, ReviewBase.Transitions t) => b.Transition = t; }
    internal static partial class InstanceHolder1059 { internal static void Call(ReviewBuilder b, DateTimeOffset? time) => b.TimeGenerated = time; }
    internal static partial class Singleton005 { internal static DateTimeOffset Invoke(DateTime time) => new DateTimeOffset(time); }
    internal static partial class InstanceHolder354 { internal static DateTime Invoke() => DateTime.Now; }
}

namespace Singletons
{
    /// <summary>Call proxy: the number of cars keyed (SchindlerPortClient's load log).</summary>
    internal static partial class SharedHolder1112 { internal static int Call(System.Collections.Concurrent.ConcurrentDictionary<string, IXLAVO.Integriti.DbObjects.LiftCar> cars) => cars.Count; }
}
