using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using SaltoPlugin;
using DeviceState = IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceState;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// What the lock plug-in's (056) tests share: a host, a lock server on 127.0.0.1 that speaks the SHIP framing (a
    /// request is its length in ten characters and the XML; a reply is "STP/00/length/" and the XML), the access
    /// system's records in memory, and the plug-in loaded through its host with a connection open.
    /// </summary>
    internal static class SaltoTestSupport
    {
        internal class Host : IHostInterface
        {
            public readonly List<(DeviceState, string)> States = new List<(DeviceState, string)>();
            public void LogMessage(LoggingLevel level, string message) { }
            public void RaiseEvent(EventData data) { }
            public void NotifyState(Guid deviceId, DeviceState state, string status) { lock (States) States.Add((state, status)); }
            public string RequestLicenseInfo(int keyNumber) => null;
            public string RetrieveStateCache(Guid deviceId) => null;
            public void SetStateCache(Guid deviceId, string data) { }
        }

        /// <summary>The lock server: records each request and answers it with what the test gives for it.</summary>
        internal sealed class LockServer : IDisposable
        {
            private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
            private readonly Task m_serving;
            public readonly List<string> Requests = new List<string>();

            /// <param name="split">Each reply goes out in two writes, a moment apart.</param>
            public LockServer(Func<string, string> answer, bool split = false)
            {
                m_listener.Start();
                m_serving = Task.Run(() =>
                {
                    try
                    {
                        using (var client = m_listener.AcceptTcpClient())
                        {
                            var stream = client.GetStream();
                            stream.ReadTimeout = 10000;
                            while (true)
                            {
                                var length = int.Parse(Encoding.ASCII.GetString(Read(stream, 10)).Trim());
                                var request = Latin1.GetString(Read(stream, length));
                                lock (Requests) Requests.Add(request);
                                var reply = Latin1.GetBytes("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>" + answer(request));
                                var framed = Encoding.ASCII.GetBytes($"STP/00/{reply.Length}/").Concat(reply).ToArray();
                                var first = split ? framed.Length / 2 : framed.Length;
                                stream.Write(framed, 0, first);
                                if (split) { Thread.Sleep(300); stream.Write(framed, first, framed.Length - first); }
                            }
                        }
                    }
                    catch (Exception) { }
                });
            }

            private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

            private static byte[] Read(NetworkStream stream, int count)
            {
                var buffer = new byte[count];
                for (int read = 0; read < count;)
                {
                    int n = stream.Read(buffer, read, count - read);
                    if (n == 0) throw new System.IO.EndOfStreamException();
                    read += n;
                }
                return buffer;
            }

            public int Port => ((IPEndPoint)m_listener.LocalEndpoint).Port;

            public void Dispose()
            {
                m_listener.Stop();
                m_serving.Wait(TimeSpan.FromSeconds(10));
            }
        }

        /// <summary>The access system's records, held in memory (the entity manager's custom fields are saved here).</summary>
        internal class TestApi : IApi, IApiSession
        {
            public readonly List<object> Store = new List<object>();
            public IApiSession CreateSession() => this;
            public IOrderedQueryable<T> Query<T>() { lock (Store) return Store.OfType<T>().ToList().AsQueryable().OrderBy(o => 0); }
            public T GetObject<T>(object id) { lock (Store) return Store.OfType<T>().FirstOrDefault(o => Equals(((IXLAVO.ORM.DBObject)(object)o).GetIdentity(), id)); }
            public void Save(object obj) { lock (Store) if (!Store.Contains(obj)) Store.Add(obj); }
            public void Delete(object obj) { lock (Store) Store.Remove(obj); }
            public void LogWarning(string sMessage) { }
            public void Dispose() { }
            public void SaveUser(object obj) => Save(obj);
            public void SaveUser(object obj, CredentialClashBehaviour clashBehaviour) => Save(obj);
            public List<T> FilteredQuery<T>(string xmlFilter) => throw new NotSupportedException();
            public System.Collections.IList FilteredQuery(Type type, string xmlFilter) => throw new NotSupportedException();
            public void SendAction(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge) => throw new NotSupportedException();
            public AsyncOperationState SendAction_WaitForResponse(IXLAVO.Integriti.DbObjects.Action action, ActionEdgeType edge, TimeSpan timeout) => throw new NotSupportedException();
            public void InvokeNonProgrammableAction(InvokeNonProgrammableActionMessage msg) => throw new NotSupportedException();
            public AsyncOperationState InvokeNonProgrammableAction_WaitForResponse(InvokeNonProgrammableActionMessage msg, TimeSpan timeout) => throw new NotSupportedException();
            public void WriteReview(string sMessage, ReviewBase.Levels level) { }
            public T DeSerialize<T>(string src) where T : class => throw new NotSupportedException();
            public string Serialize<T>(T item) where T : class => throw new NotSupportedException();
            public void LogError(string sMessage) { }
            public void LogTrace(string sMessage) { }
            public SiteProperties GetEffectiveSiteProperties(int siteId) => throw new NotSupportedException();
            public void Remove(object obj) => Delete(obj);
            public object GetSession() => this;
            public void EndSession(object session) { }
            public void Save(object obj, object session) => Save(obj);
            public void Remove(object obj, object session) => Delete(obj);
            public T GetObject<T>(object id, object session) => GetObject<T>(id);
            public IOrderedQueryable<T> Query<T>(object session) => Query<T>();
            public event EventHandler<IXLAVO.ORM.MessageReceivedEventArgs> MessageReceived { add { } remove { } }
        }

        internal static SaltoPluginDescription Load(Host host)
        {
            var description = (SaltoPluginDescription)new SaltoPluginHost().GetPluginDescriptors().Single();
            description.Initialize(host);
            return description;
        }

        /// <summary>A lock server device at 127.0.0.1, registered with the description, its connection open.</summary>
        internal static (DeviceInfo, SaltoPersistedConnection.SaltoInstance) Connect(SaltoPluginDescription description, int port, IApi api)
        {
            var data = new SaltoGenericDeviceData { Address = "127.0.0.1", Port = port };
            var device = new DeviceInfo { ID = Guid.NewGuid(), Name = "Locks", DeviceType = DeviceType.IQ8xKS, Attributes = IntegrationSerializeHelper.SerializeItem(data) };
            description.AssignDeviceIntegritiAPI(device, api);
            var instance = SaltoPersistedConnection.GetSaltoInstance(device);
            instance.Connection = new SaltoConnection(data, instance.LoggingOracle, instance.Status);
            Assert.True(instance.Connection.Connect());
            return (device, instance);
        }
    }
}
