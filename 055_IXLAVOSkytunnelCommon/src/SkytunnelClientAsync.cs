/*
 * Builds on the async secure socket to track connection state, raise Connected and Disconnected
 * events, and send heartbeats on a timer. When the base class hands over a new socket, the
 * subclass handshake runs first. Only after it succeeds does the heartbeat start, IsConnected
 * become true and Connected fire. A shutdown stops the timer and, if the client was connected,
 * clears the flag and fires Disconnected. Incoming SKY_MESSAGE packets are parsed and passed to
 * the subclass, and a failure there shuts the connection down.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// Manage a connection to the skytunnel server, includes heart beats 
    /// </summary>
    public abstract class SkytunnelClientAsync : SkytunnelSecureAsyncSocket, ISkytunnelClient
    {
        private EventHandler m_connected;
        private EventHandler m_disconnected;
        private Timer m_heartbeatTimer;

        public SkytunnelClientAsync(string address, int portNumber)
        {
            // Created disabled (due time and period of -1) and started only once the handshake is
            // done.
            m_heartbeatTimer = new Timer(OnHeartbeatTimer, null, -1, -1);
            RemoteEndPoint = new DnsEndPoint(address, portNumber);
        }

        /// <summary>
        /// Invoked after the TCP connection is established and skytunnel handshake complete
        /// </summary>            
        public event EventHandler Connected
        {
            add
            {
                EventHandler Original;
                EventHandler Updated;
                // Combines the handler list, then swaps it in with CompareExchange, retrying if
                // another thread changed it in between, so concurrent subscribers are not lost.
                do
                {
                    Original = m_connected;
                    Updated = (EventHandler)System.Delegate.Combine(Original, value);
                }
                while (!object.ReferenceEquals(
            System.Threading.Interlocked.CompareExchange<EventHandler>(
              ref m_connected, Updated, Original), Original));
            }
            remove
            {
                EventHandler Original;
                EventHandler Updated;
                do
                {
                    Original = m_connected;
                    Updated = (EventHandler)System.Delegate.Remove(Original, value);
                }
                while (!object.ReferenceEquals(
            System.Threading.Interlocked.CompareExchange<EventHandler>(
              ref m_connected, Updated, Original), Original));
            }
        }

        /// <summary>
        /// Invoked after the TCP connection has terminated
        /// </summary>            
        public event EventHandler Disconnected
        {
            add
            {
                // Uses the same compare-and-swap retry as Connected.
                EventHandler Original;
                EventHandler Updated;
                do
                {
                    Original = m_disconnected;
                    Updated = (EventHandler)System.Delegate.Combine(Original, value);
                }
                while (!object.ReferenceEquals(
            System.Threading.Interlocked.CompareExchange<EventHandler>(
              ref m_disconnected, Updated, Original), Original));
            }
            remove
            {
                EventHandler Original;
                EventHandler Updated;
                do
                {
                    Original = m_disconnected;
                    Updated = (EventHandler)System.Delegate.Remove(Original, value);
                }
                while (!object.ReferenceEquals(
            System.Threading.Interlocked.CompareExchange<EventHandler>(
              ref m_disconnected, Updated, Original), Original));
            }
        }

        private void OnConnectedEventInternal()
        {
            // Copied to a local so an unsubscribe on another thread between the check and the call
            // cannot make it null.
            EventHandler handler = m_connected;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        private void OnDisconnectedEventInternal()
        {
            EventHandler handler = m_disconnected;
            if (handler == null) return;

            handler(this, EventArgs.Empty);
        }

        protected virtual void OnConnected()
        {
            IsConnected = true;
        }

        protected virtual void OnDisconnected()
        {
            IsConnected = false;
        }

        //! \brief The amount of time between heart beat messages
        private TimeSpan m_heartBeatTime = TimeSpan.FromSeconds( 30.0 );
        /// <summary>
        /// Setting this while connected reschedules the running timer at once; otherwise the value
        /// takes effect at the next connect. Milliseconds are cast to int, so 30 seconds becomes
        /// 30000.
        /// </summary>
        public TimeSpan HeartBeatTime
        {
            get { return m_heartBeatTime; }
            set
            {
                m_heartBeatTime = value;
                if( IsConnected )
                    m_heartbeatTimer.Change( (int) m_heartBeatTime.TotalMilliseconds, (int) m_heartBeatTime.TotalMilliseconds );
            }
        }

        /// <summary>
        /// Close The socket
        /// </summary>
        public void Close()
        {
            ShutdownConnection();
        }

        public void Disconnect()
        {
            ShutdownConnection();
        }

        protected override void ShutdownConnection()
        {
            base.ShutdownConnection();
            // try to ensure that the tear down process doesn't throw any
            // nasty unhandled exceptions
            try
            {
                m_heartbeatTimer.Change(-1, -1);
               
                // Close, Disconnect and failures all end here; this check makes Disconnected fire
                // once per connection.
                if (!IsConnected)
                    return;

                // Cleared before the virtual call and the event, so an override or handler that
                // shuts down again returns early above.
                IsConnected = false;

                OnDisconnected();
                OnDisconnectedEventInternal();
            }
            catch( Exception )
            {
            }
        }

        private void OnHeartbeatTimer( object state )
        {
            // Runs on a thread-pool thread each time the timer ticks.
            SKY_CONTROL_HEARTBEAT_T msg_hb = new SKY_CONTROL_HEARTBEAT_T();
            msg_hb.m_type = SKY_CONTROL_TYPE_T.SKY_CONTROL_HEARTBEAT;
            Send( new SkytunnelPacket( SKY_PACKET_PAYLOAD_T.SKY_CONTROL, IXLAVO.Util.StructConverter.ToBytes( msg_hb ), true ) );
        }

        public bool IsConnected { get; private set; }

        protected override void OnSkyTunnelPacket( SkytunnelPacket skyPacket )
        {
            try
            {
                // Null packets and other payload types are ignored here.
                if (skyPacket != null && skyPacket.Header.m_type == SKY_PACKET_PAYLOAD_T.SKY_MESSAGE)
                {
                    var msg = SkyUtil.MessageFromPacket<Messages.BaseMessage>(skyPacket);
                    OnSkyMessage(msg);
                }
            }
            catch( Exception ex )
            {
                // Any exception while parsing, or from the subclass's OnSkyMessage, ends the
                // connection.
                ShutdownConnection();
                Log.WriteException( LogLevel.ERROR, ex, string.Format( "{0}: Error in OnSkyTunnelPacket", this ) );
            }
        }

        protected abstract void OnSkyMessage( Messages.BaseMessage message );

        protected override async Task OnSocketConnectionEstablished(
            Socket socket )
        {
            await base.OnSocketConnectionEstablished(socket);

            try
            {
                await OnHandshakeComplete();

                // The heartbeat starts only here, so none is sent before the handshake completes.
                m_heartbeatTimer.Change((int)HeartBeatTime.TotalMilliseconds, (int)HeartBeatTime.TotalMilliseconds);
                
                OnConnected();
                OnConnectedEventInternal();
            }
            catch( Exception ex )
            {
                // If the handshake or the timer start fails, IsConnected is still false, so the
                // shutdown raises no Disconnected. A throw from a Connected handler does raise it.
                Log.WriteException(LogLevel.ERROR, ex, "skytunnel communication error with {0}", ToString());
                ShutdownConnection();
            }
        }

        protected abstract Task OnHandshakeComplete();

        protected override void Dispose(bool bDisposing)
        {
            base.Dispose(bDisposing);

            m_heartbeatTimer.Dispose();
        }
    }
}
