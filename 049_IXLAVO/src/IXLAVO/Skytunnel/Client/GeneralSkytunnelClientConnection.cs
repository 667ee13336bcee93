using IXLAVO.Skytunnel.Client.ClientFeatures;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace IXLAVO.Skytunnel.Client
{
    /// <summary>
    /// Congregator Client using the <see cref="GeneralSkytunnelClientConnection"/> protocol
    /// </summary>
	public class GeneralSkytunnelClientConnection : SkytunnelClientAsync
    {
        /// <summary>
        /// Completed when the server has sent a <see cref="IConnectionWelcomeMessage"/> towards the client.
        /// </summary>
        private readonly TaskCompletionSource<IConnectionWelcomeMessage> m_connectionWelcomeTCS = new TaskCompletionSource<IConnectionWelcomeMessage>();

        /// <summary>
        /// The first connection request, sent once the handshake is complete.
        /// </summary>
        private BaseMessage m_firstConnectionRequest;
        /// <summary>
        /// Invoked when the first <see cref="IConnectionWelcomeMessage"/> is received.
        /// </summary>
        public event EventHandler<OnConnectionWelcomeMessageEventArgs> OnConnectionWelcomeMessage;
        /// <summary>
        /// Invoke the table of <see cref="OnConnectionWelcomeMessage"/>.
        /// </summary>
        private void InvokeOnConnectionWelcomeMessage(IConnectionWelcomeMessage connectionWelcomeMessage)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a NullReferenceException.
            var cOnConnectionWelcomeMessage = OnConnectionWelcomeMessage;
            cOnConnectionWelcomeMessage?.Invoke(this, new OnConnectionWelcomeMessageEventArgs()
            {
                WelcomeMessage = connectionWelcomeMessage
            });
        }
        /// <summary>
        /// A implementation of the logger using the <see cref="ILog"/>
        /// </summary>
        protected ILogProvider m_logger;

        /// <summary>
        /// If connection doesnt receiv a reply within this time, it ends
        /// </summary>
        int m_connectionTimeoutMS = 5000;

        /// <summary>
        /// If connection doesnt receiv a reply within this time, it ends
        /// </summary>
        public int ConnectionTimeoutMS
        {
            get
            {
                return m_connectionTimeoutMS;
            }
            // This has no range check. A value of 0 makes the delay finish at once, and -1
            // (Infinite) makes Start<T> wait indefinitely. Other negative values make Task.Delay
            // throw ArgumentOutOfRangeException.
            set
            {
                m_connectionTimeoutMS = value;
            }
        }
        /// <summary>
        /// Recieved <see cref="IClientFeature"/>
        /// One <see cref="SkyRequestTracker"/> a Default in here, that all requests respond too. 
        /// </summary>
        public ConcurrentBag<IClientFeature> ClientFeatures
        {
            get;
        } = new ConcurrentBag<IClientFeature>();

        /// <summary>
        /// Every instance of a <see cref="GeneralSkytunnelClientConnection"/> needs to keep track of all the <see cref="IClientFeature"/> that may be added.
        /// One that is always Required is the <see cref="SkyRequestTracker"/> that allows Requesters to receive responses sent through skytunnel.
        /// </summary>
        protected virtual void InitDefaultFeatures()
        {
            SkyRequestTracker skyRequestTracker = new SkyRequestTracker(this, m_logger);
            ClientFeatures.Add(skyRequestTracker);
        }
        /// <summary>
        /// Construct a new <see cref="GeneralSkytunnelClientConnection"/> that can connect to a Skytunnel server
        /// </summary>
        /// <param name="address">The address of the Skytunnel Server</param>
        /// <param name="portNumber">The port number of the Skytunnel Server</param>
        /// <param name="logProvider">Any implementation of the logger or a default can be constructed <see cref="IXLAVO.Logging.DefaultLog.DefaultLog(string, bool, bool)"/></param>
        public GeneralSkytunnelClientConnection(string address, int portNumber, ILogProvider logProvider = null) : base(address, portNumber)
        {
            m_logger = logProvider;
            // m_logger must be assigned before this call, because SkyRequestTracker captures it at
            // construction. A null logProvider is passed through as null.
            InitDefaultFeatures();
        }
        /// <summary>
        /// Store the first <see cref="IConnectionRequest"/> and connect to Skytunnel.
        /// The request is sent once the handshake is complete.
        /// </summary>
        /// <param name="connectionRequest">Any <see cref="IConnectionRequest"/> will do</param>
        private async Task SendFirstConnectionRequest(IConnectionRequest connectionRequest)
        {
            //first message it truly needs to send is a connection reequest
            m_firstConnectionRequest = connectionRequest as BaseMessage;
            // Requests that do not derive from BaseMessage are rejected before any connection is
            // attempted, because OnHandshakeComplete needs ToPacket.
            if (m_firstConnectionRequest == null)
                throw new ArgumentException("connectionRequest needs to be derived from BaseMessage");

            // The request is not sent here. OnHandshakeComplete sends it once the base completes
            // the handshake.
            await base.Connect(this.RemoteEndPoint);
        }

        /// <summary>
        /// Connect to Skytunnel, sending the first <see cref="IConnectionRequest"/> once the handshake is complete.
        /// </summary>
        public async Task Start(IConnectionRequest connectionRequest)
        {
            await SendFirstConnectionRequest(connectionRequest);
        }

        /// <summary>
        /// Send the first <see cref="IConnectionRequest"/> and wait until the <see cref="IConnectionWelcomeMessage"/> returned from Skytunnel.
        /// </summary>
        /// <exception cref="TimeoutException">No welcome message arrived within <see cref="ConnectionTimeoutMS"/>.</exception>
        public async Task<T> Start<T>(IConnectionRequest<T> connectionRequest) where T : IConnectionWelcomeMessage
        {
            await SendFirstConnectionRequest(connectionRequest);

            // Task.Delay is started fresh here, so the timeout counts from the moment base.Connect
            // returns and not from the start of the connect. The welcome message is only awaited
            // if it wins the race against the delay.
            if (m_connectionWelcomeTCS.Task == await Task.WhenAny(m_connectionWelcomeTCS.Task, Task.Delay(ConnectionTimeoutMS)))
                return (T)await m_connectionWelcomeTCS.Task;

            // The TCS is left pending after a timeout, so a late welcome can still complete it and
            // raise OnConnectionWelcomeMessage.
            throw new TimeoutException();
        }

        /// <summary>
        /// The first option that isnt a <see cref="SkyRequestResponse"/> is the <see cref="IConnectionWelcomeMessage"/>.
        /// Once this is received the connection protocol has accepted us, so we store it in the TCS.
        /// </summary>
        protected override void OnSkyMessage(BaseMessage message)
        {
            // Only the first welcome message is consumed here. Any later welcome, and every other
            // message, falls through to the features.
            if (message is IConnectionWelcomeMessage connectionWelcomeMessage && !m_connectionWelcomeTCS.Task.IsCompleted)
            {
                //is welcome
                m_connectionWelcomeTCS.SetResult(connectionWelcomeMessage);

                //now notify to anyone waiting
                InvokeOnConnectionWelcomeMessage(connectionWelcomeMessage);
            }
            else
            {
                // Every feature sees every message, and no feature stops the others. An exception
                // thrown by a feature here is not caught, unlike in OnSkyTunnelPacket.
                foreach (var f in ClientFeatures)
                {
                    //with any luck one handled it somewhere along the way
                    f.HandleSkyMessage(message);
                }
            }
        }


        /// <summary>
        /// Raw incoming SkytunnelPackets
        /// </summary>
        protected override void OnSkyTunnelPacket(SkytunnelPacket skyPacket)
        {
            // The base handling runs before the features, so they see the packet after whatever
            // processing the base class does.
            base.OnSkyTunnelPacket(skyPacket);

            try
            {
                foreach (var f in ClientFeatures)
                {
                    f.HandleSkyPacket(skyPacket);
                }
            }
            catch (Exception e)
            {
                m_logger?.WriteException(IXLAVO.Logging.LogLevel.ERROR, e, $"Error in Congregator Client {this}");
                // One failing feature closes the whole connection, and any features after it in
                // the bag do not get the packet.
                ShutdownConnection();
            }
        }

        /// <summary>
        /// Cannot call dispose twice on the same SkytunnelClientAsync
        /// </summary>
        /// <remarks>
        /// Need to reset the features that may be used in future connection attempts.
        /// </remarks>
        protected override void Dispose(bool bDisposing)
        {
            // Features are disposed before the base connection, while the connection object is
            // still intact. The bag is not emptied, so the disposed features stay in
            // ClientFeatures.
            foreach (var f in ClientFeatures.OfType<IDisposable>()) f.Dispose();
            base.Dispose(bDisposing);
        }

        /// <summary>
        /// Calls once the skytunnel connection handshake is complete.
        /// Sends the first connection request.
        /// </summary>
        protected override async Task OnHandshakeComplete()
        {
            // m_firstConnectionRequest is set in SendFirstConnectionRequest before base.Connect,
            // so it is non-null whenever the handshake follows a Start call.
            BaseMessage firstConnectionRequest = m_firstConnectionRequest;
            await _SendPacket_Unsafe(firstConnectionRequest.ToPacket(), false);

            // The lookup goes by the generic interface name, so any implementation of
            // IConnectionRequest<T>, whatever its T, counts as expecting a welcome.
            if (firstConnectionRequest.GetType().GetInterface(typeof(IConnectionRequest<>).Name) == null)
            {
                //it was a standard IConnectionRequest and will not provide a IConnectionWelcomeMessage
                //the reply is the only way to know if the Server handled it all correctly
                //we arent expecting it so rather than just forever block, send something back
                //so we can at least have some understanding
                m_connectionWelcomeTCS.SetResult(null);
            }
        }
    }
}
