using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using IXLAVO.Integriti.Scheduler;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Logging;

namespace Holders
{
    public sealed class PacketClient : ChannelBase
    {
        // =========================================================================
        //  Fields
        // =========================================================================
        protected Socket Socket = null;

        // Whether this client currently collects received packets into the queue
        protected bool Subscribed = false;

        // The socket connection used to receive and parse incoming packets
        protected SocketConnection Channel = new SocketConnection();

        // Received packets waiting to be collected. They are handed out one at a time.
        protected Queue<SkytunnelEnvelope> PendingPackets = new Queue<SkytunnelEnvelope>();

        // Get the Path type for this device (this is needed for the ThreadControl classes)
        public WELLEVIO_PATH_TYPES_T PathType
        {
            get
            {
                return WELLEVIO_PATH_TYPES_T.TCP;
            }
        }

        // Get the local address of the connection
        public string ComponentName
        {
            get
            {
                return Channel.LocalAddress;
            }
        }

        // Get the remote address of the connection
        public string DisplayName
        {
            get
            {
                return Channel.RemoteAddress;
            }
        }

        // =========================================================================
        //  Public Methods
        // =========================================================================

        public override string ToString()
        {
            // The "+" binds more tightly than "??", so the fallback applies to the whole
            // concatenated string.
            return "TCP." + Channel?.RemoteAddress ?? "";
        }

        // Start or stop collecting received packets
        public void SetOpen(string serialNumber, bool connected)
        {
            // Takes the same lock as the readers, so the subscription change, the flag and the
            // clear all happen together with no packet slipping in between.
            lock (PendingPackets)
            {
                // Skip doing anything if the value is the same
                if (Subscribed == connected) return;

                // Record the state
                Subscribed = connected;

                // Subscribe to or unsubscribe from received packets based on the state
                if (Subscribed)
                    Channel.DataReceived += Channel_FrameReceived;
                else
                    Channel.DataReceived -= Channel_FrameReceived;

                // Discard any packets queued before the state change
                PendingPackets.Clear();
            }
        }

        public bool IsOpen(string serialNumber)
        {
            return Subscribed;
        }

        // =========================================================================
        //  Events From Us
        // =========================================================================
        public event EventHandler<PacketReceivedEventArgs> FrameReceived    // Raised when a complete validated WELLEVIO packet is ready
        {
            // These subscribers are attached straight to the connection, so they get every packet
            // whether or not SetOpen has turned on queueing.
            add
            {
                Channel.DataReceived += value;
            }
            remove
            {
                Channel.DataReceived -= value;
            }
        }

        public event EventHandler<ConnectionLostEventArgs> ErrorRaised  // Raised when the connection reports an error
        {
            add
            {
                Channel.ErrorOccurred += value;
            }
            remove
            {
                Channel.ErrorOccurred -= value;
            }
        }

        // Called when a socket needs to be handed over to this device
        public void Attach(Socket socket)
        {
            // Keeps the socket for sending, while the connection takes over receiving on the same
            // socket.
            Socket = socket;
            Channel.Attach(socket);
        }

        // Send a block of IP data on the wire
        public void WriteFrame(SkytunnelEnvelope request, string macAddress)
        {
            // The buffer is sized from PacketSize, and the whole buffer is sent regardless of the
            // count CreateRawPacket reports.
            byte[] sendBuffer = new byte[request.Length];
            int sendCount = 0;
            request.TryWriteTo(sendBuffer, ref sendCount);

            // A synchronous send, so the caller blocks until the socket accepts the data. It needs
            // Attach to have been called first.
            int sendRes = Socket.Send(sendBuffer);
        }

        /// <summary>
        /// Blocks the caller for up to the timeout in milliseconds until a packet is queued, and
        /// returns null if none arrives in time.
        /// </summary>
        public SkytunnelEnvelope DequeueFrame(string serialNumber, int timeout)
        {
            lock (PendingPackets)
            {
                // If there are no packets - wait for one until the timeout, else return null
                int start = Environment.TickCount;
                while (PendingPackets.Count == 0)
                {
                    // Waits again with the time left until the queue holds a packet. Wait releases
                    // the lock while blocked, which lets Channel_FrameReceived enqueue.
                    int remaining = timeout;
                    if (timeout != Timeout.Infinite)
                        remaining = Math.Max(0, timeout - (Environment.TickCount - start));
                    if (!Monitor.Wait(PendingPackets, remaining))
                        return null;
                }

                // Get the oldest packet
                return PendingPackets.Dequeue();
            }
        }

        /// <summary>
        /// Closing the connection is the only cleanup shown; a later DequeueFrame simply times out.
        /// </summary>
        public void Stop(string serialNumber)
        {
            Channel.Close(ConnectionCloseReason.Closed);
        }

        // -------------------------------------------------------------------------
        // Handle a packet that has been fully assembled and validated by the connection
        private void Channel_FrameReceived(object sender, PacketReceivedEventArgs e)
        {
            // Lock here before we grab the queue
            lock (PendingPackets)
            {
                // Enqueue the packet and wake up a waiting reader
                PendingPackets.Enqueue(e.Packet);
                // Pulse wakes only one waiting reader, matching the single packet just added.
                Monitor.Pulse(PendingPackets);
            }
        }
    }

    public sealed class PacketReceivedEventArgs : EventArgs
    {
        private SkytunnelEnvelope _packet;
        private string _serialNumber;

        public PacketReceivedEventArgs(SkytunnelEnvelope packet, string serialNumber = null)
        {
            Packet = packet;
            SerialNumber = serialNumber;
        }

        public SkytunnelEnvelope Packet
        {
            get { return _packet; }
            private set { _packet = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            private set { _serialNumber = value; }
        }
    }

    public sealed class ConnectionLostEventArgs : EventArgs
    {
        private string _reason;

        public ConnectionLostEventArgs(string reason)
        {
            Reason = reason;
        }

        public string Reason
        {
            get { return _reason; }
            private set { _reason = value; }
        }
    }
}
