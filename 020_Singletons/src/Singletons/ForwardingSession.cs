/*
 * Maintains a single connection to a skytunnel forwarding service and shares the session details
 * it negotiates with outgoing messages. ConnectAsync lets one caller through a semaphore at a
 * time. When no connection is open, ReconnectAsync tears down the old connection, builds a new one
 * from the host and port stored in the registry, and starts it with a request from the injected
 * factory. OnWelcomeMessage handles the connection's welcome message: on success it records the
 * returned token and path, registers ApplySessionInfo with the subscriber so later messages are
 * stamped with them, and raises DataReceived. A dropped connection is passed on as the
 * Disconnected event.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Win32;
using IXLAVO.Skytunnel.Client;
using IXLAVO.Skytunnel.Common.Messages;
using ClientMessage = App.Mqtt.ISkyConnectionSettings;

namespace Singletons
{
    public class ForwardingSession : ISkytunnelSession, IDisposable
    {
        /// <summary>
        /// Fallback host used when the registry key or value is absent.
        /// </summary>
        private const string DefaultHost = "relay.forwarder.example";

        /// <summary>
        /// Fallback port used when the registry key or value is absent.
        /// </summary>
        private const int DefaultPort = 40844;

        /// <summary>
        /// Initial and maximum count of one, so only one caller at a time can check and replace the
        /// connection in ConnectAsync.
        /// </summary>
        private readonly SemaphoreSlim connectLock = new SemaphoreSlim(1, 1);

        private IMessageSubscriber subscriber;

        /// <summary>
        /// Called on every reconnect, so each new connection starts with a freshly built request.
        /// </summary>
        private Func<ISkyWebForwardingServiceConnectionRequest> requestFactory;

        private ILogProvider log;

        private GeneralSkytunnelClientConnection client;

        private string securityToken;

        private string skytunnelPath;

        private string skySerialNumber;

        /// <summary>
        /// Backing delegates for the events below, changed only through the compare-and-swap loops
        /// in the accessors.
        /// </summary>
        private EventHandler<ConnectionWelcomeEventArgs> dataReceived;

        private EventHandler<ClientConnectedEventArgs> disconnected;

        public ForwardingSession(IMessageSubscriber subscriber, Func<ISkyWebForwardingServiceConnectionRequest> requestFactory, ILogProvider log)
        {
            this.subscriber = subscriber;
            this.requestFactory = requestFactory;
            this.log = log;
        }

        /// <summary>
        /// Opens the forwarding key under HKEY_LOCAL_MACHINE read-only and returns the named value.
        /// A missing key yields defaultValue, and GetValue also returns defaultValue when the value
        /// name is absent; the key handle is disposed after each read.
        /// </summary>
        private static object ReadSetting(string valueName, object defaultValue)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryPaths.SkyWebForwardingKey))
            {
                return key != null ? key.GetValue(valueName, defaultValue) : defaultValue;
            }
        }

        private static string GetHost()
        {
            // The stored value is cast, so it must be a string value; any other registry type
            // makes the cast throw InvalidCastException.
            return (string)ReadSetting("relay.forwarder.example", DefaultHost);
        }

        private static int GetPort()
        {
            // Needs a DWORD value so the unboxing cast to int succeeds; DefaultPort is used when
            // nothing is stored.
            return (int)ReadSetting("relay.forwarder.example", DefaultPort);
        }

        public GeneralSkytunnelClientConnection Client
        {
            get
            {
                return client;
            }
            private set
            {
                client = value;
            }
        }

        public string SecurityToken
        {
            get
            {
                return securityToken;
            }
            private set
            {
                securityToken = value;
            }
        }

        public string SkytunnelPath
        {
            get
            {
                return skytunnelPath;
            }
            private set
            {
                skytunnelPath = value;
            }
        }

        public string SkySerialNumber
        {
            get
            {
                return skySerialNumber;
            }
            private set
            {
                skySerialNumber = value;
            }
        }

        public event EventHandler<ConnectionWelcomeEventArgs> DataReceived
        {
            // Lock-free subscribe: combine with a snapshot, then publish only if the field still
            // holds that snapshot. If another thread changed it meanwhile, CompareExchange returns
            // the newer delegate and the loop retries on it.
            add
            {
                EventHandler<ConnectionWelcomeEventArgs> eventHandler = dataReceived;
                EventHandler<ConnectionWelcomeEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<ConnectionWelcomeEventArgs> eventHandler3 = (EventHandler<ConnectionWelcomeEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref dataReceived, eventHandler3, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove; removing a handler that was never
                // added leaves the list unchanged.
                EventHandler<ConnectionWelcomeEventArgs> eventHandler = dataReceived;
                EventHandler<ConnectionWelcomeEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<ConnectionWelcomeEventArgs> eventHandler3 = (EventHandler<ConnectionWelcomeEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref dataReceived, eventHandler3, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        /// <summary>
        /// Uses the same compare-and-swap accessors as DataReceived.
        /// </summary>
        public event EventHandler<ClientConnectedEventArgs> Disconnected
        {
            add
            {
                EventHandler<ClientConnectedEventArgs> eventHandler = disconnected;
                EventHandler<ClientConnectedEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<ClientConnectedEventArgs> eventHandler3 = (EventHandler<ClientConnectedEventArgs>)Delegate.Combine(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref disconnected, eventHandler3, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
            remove
            {
                EventHandler<ClientConnectedEventArgs> eventHandler = disconnected;
                EventHandler<ClientConnectedEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    EventHandler<ClientConnectedEventArgs> eventHandler3 = (EventHandler<ClientConnectedEventArgs>)Delegate.Remove(eventHandler2, value);
                    eventHandler = Interlocked.CompareExchange(ref disconnected, eventHandler3, eventHandler2);
                }
                while ((object)eventHandler != eventHandler2);
            }
        }

        private void OnDataReceived(GeneralSkytunnelClientConnection connection, IConnectionWelcomeMessage response)
        {
            // Reading the field once into a local means a handler removed on another thread after
            // the null check cannot make the invocation fail.
            EventHandler<ConnectionWelcomeEventArgs> eventHandler = dataReceived;
            if (eventHandler == null)
            {
                return;
            }
            ForwardingSession sender = this;
            ConnectionWelcomeEventArgs args = new ConnectionWelcomeEventArgs();
            args.Client = connection;
            args.SkyWelcomeMessage = response;
            eventHandler?.Invoke(sender, args);
        }

        private void OnDisconnected(GeneralSkytunnelClientConnection connection)
        {
            // Same snapshot pattern as OnDataReceived; the arguments carry only the connection.
            EventHandler<ClientConnectedEventArgs> eventHandler = disconnected;
            if (eventHandler == null)
            {
                return;
            }
            ForwardingSession sender = this;
            ClientConnectedEventArgs args = new ClientConnectedEventArgs();
            args.Client = connection;
            eventHandler?.Invoke(sender, args);
        }

        /// <summary>
        /// Copies the message's path and token into the session, the reverse of ApplySessionInfo.
        /// The token goes into SkySerialNumber, which is also the value ApplySessionInfo writes
        /// back out.
        /// </summary>
        public void SendMessage(ClientMessage message)
        {
            SkytunnelPath = message.SkyConnectionServicePath;
            SkySerialNumber = message.SkyConnectionSecurityToken;
        }

        public async Task<GeneralSkytunnelClientConnection> ConnectAsync()
        {
            // Held across the await of ReconnectAsync, so concurrent callers wait and then see the
            // connection the first caller opened instead of opening their own.
            await connectLock.WaitAsync();
            try
            {
                // A null Client means no start has succeeded yet; a connection that is no longer
                // connected is replaced.
                if (Client == null || !Client.IsConnected)
                {
                    await ReconnectAsync();
                }
                return Client;
            }
            finally
            {
                // Released even when ReconnectAsync throws, so a failed attempt does not block
                // later callers; the exception still reaches the caller.
                connectLock.Release();
            }
        }

        private void OnWelcomeMessage(object sender, OnConnectionWelcomeMessageEventArgs e)
        {
            IConnectionWelcomeMessage message = e.WelcomeMessage;
            SkyWebForwardingServiceConnectionResponse connectionWelcomeMessage = message as SkyWebForwardingServiceConnectionResponse;
            // Messages of other types skip the login check and go straight to DataReceived.
            if (connectionWelcomeMessage != null)
            {
                // A rejected login closes the connection and returns without raising DataReceived.
                if (!connectionWelcomeMessage.Success)
                {
                    log.LogError(() => "Failed to login to skytunnel service: " + connectionWelcomeMessage.Message);
                    Client.Close();
                    return;
                }
                // The service-issued token and registered path become the values later stamped
                // onto outgoing messages.
                SkySerialNumber = connectionWelcomeMessage.SecurityToken;
                SkytunnelPath = connectionWelcomeMessage.RegisteredUrlPath;
                // Runs on every successful welcome, so each reconnect registers ApplySessionInfo
                // with the subscriber again.
                RegisterMessageHandler();
                log.LogDebug(() => "Successfully connected to skytunnel service with connection info: " + connectionWelcomeMessage.RegisteredUrlPath);
            }
            OnDataReceived(sender as GeneralSkytunnelClientConnection, e.WelcomeMessage);
        }

        private void RegisterMessageHandler()
        {
            subscriber.RegisterHandler(new Action<ClientMessage>(ApplySessionInfo));
        }

        private void OnConnectionDropped(object sender, EventArgs e)
        {
            OnDisconnected(sender as GeneralSkytunnelClientConnection);
        }

        private async Task ReconnectAsync()
        {
            GeneralSkytunnelClientConnection previousConnection = Client;
            if (previousConnection != null)
            {
                // Unhooked before closing so that events from the old connection no longer reach
                // this session.
                previousConnection.OnConnectionWelcomeMessage -= OnWelcomeMessage;
                previousConnection.Disconnected -= OnConnectionDropped;
                previousConnection.Close();
            }
            GeneralSkytunnelClientConnection generalSkytunnelClientConnection = new GeneralSkytunnelClientConnection(GetHost(), GetPort(), log);
            // Handlers are attached before Start so a welcome message arriving during startup is
            // handled.
            generalSkytunnelClientConnection.OnConnectionWelcomeMessage += OnWelcomeMessage;
            generalSkytunnelClientConnection.Disconnected += OnConnectionDropped;
            ISkyWebForwardingServiceConnectionRequest request = requestFactory();
            // Kept from the request sent, separate from the token the service returns in its
            // welcome.
            SecurityToken = request.SecurityToken;
            try
            {
                IConnectionWelcomeMessage item = await generalSkytunnelClientConnection.Start<IConnectionWelcomeMessage>(request);
            }
            catch (Exception exception)
            {
                log.LogError(() => "Unable to establish connection with skytunnel service: " + exception.Message + "\r\n" + exception.StackTrace + "\r\n");
                // The new connection is closed and the exception rethrown before Client is
                // assigned, so Client keeps referring to the previous connection.
                generalSkytunnelClientConnection.Close();
                throw;
            }
            // Assigned only after Start completes without throwing.
            Client = generalSkytunnelClientConnection;
        }

        public void Dispose()
        {
            // Handlers are removed before disposal so the session gets no further callbacks from
            // the connection.
            GeneralSkytunnelClientConnection generalSkytunnelClientConnection = Client;
            if (generalSkytunnelClientConnection != null)
            {
                generalSkytunnelClientConnection.OnConnectionWelcomeMessage -= OnWelcomeMessage;
                generalSkytunnelClientConnection.Disconnected -= OnConnectionDropped;
                generalSkytunnelClientConnection.Dispose();
            }
            // After this, ConnectAsync throws ObjectDisposedException when it waits on the
            // semaphore.
            connectLock.Dispose();
        }

        /// <summary>
        /// Registered with the subscriber after a successful login. Overwrites the message's path
        /// and token with the session's current values.
        /// </summary>
        private void ApplySessionInfo(ClientMessage message)
        {
            message.SkyConnectionServicePath = SkytunnelPath;
            message.SkyConnectionSecurityToken = SkySerialNumber;
        }
    }
}
