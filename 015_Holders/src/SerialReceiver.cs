/*
 * Reads framed packets from a ControllerLink on a background thread and hands each one on. It
 * raises FrameReceived for every frame, and while the flag set by SetOpen is true it also queues
 * the frame for DequeueFrame callers. The thread starts in the constructor and loops while the
 * link reports open. A header that fails validation, or the link closing, ends the thread with one
 * ErrorRaised event, either Faulted or Disconnected. Outgoing frames go straight to the link
 * through WriteFrame, and the queue's own monitor is shared by the reader thread and any
 * consumers.
 */
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Collections.Generic;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;

namespace Holders
{
    public sealed class SerialReceiver : ChannelBase
    {
        private WELLEVIO_PATH_TYPES_T _ConnectionType;
        private ControllerLink _connection;
        private Thread _runtimeThread;

        public event EventHandler<PacketReceivedEventArgs> FrameReceived;
        public event EventHandler<ConnectionLostEventArgs> ErrorRaised;

        /// <summary>
        /// Gates queuing only; FrameReceived is raised whether or not this flag is set.
        /// </summary>
        private bool _PacketLogging = false;

        public void SetOpen(string msg, bool enabled )
        {
           _PacketLogging = enabled;
        }

        public bool IsOpen(string msg)
        {
            return _PacketLogging;
        }

        public WELLEVIO_PATH_TYPES_T PathType
        {
            get
            {
                return _ConnectionType;
            }
        }

        public string ComponentName => StringResources.GetString(38334);
        public string DisplayName => StringResources.GetString(38334);

        public SerialReceiver(WELLEVIO_PATH_TYPES_T connectionType, ControllerLink connection)
        {
            _ConnectionType = connectionType;
            _connection = connection;
            // The thread starts before the constructor returns, so reading begins on the supplied
            // link at once, and as a background thread it does not keep the process alive.
            _runtimeThread = new Thread(receiver_thread);
            _runtimeThread.IsBackground = true;

            _runtimeThread.Start();

        }

        public override string ToString()
        {
            return StringResources.GetString(20938) + (_connection?.PortName);
        }


        /// <summary>
        /// Serialises the envelope into a buffer of exactly packet.Length bytes, with count
        /// starting at 0, and writes the whole buffer in one call.
        /// </summary>
        public void WriteFrame(SkytunnelEnvelope packet, string context)
        {
            byte[] packetbits = new byte[packet.Length];
            int count = 0;
            packet.TryWriteTo(packetbits, ref count);
            _connection.Write(packetbits, 0, packetbits.Length);
        }

        public void Stop(string context)
        {
            _connection.Stop();
        }

        protected Queue<SkytunnelEnvelope> pendingFrames = new Queue<SkytunnelEnvelope>();

        /// <summary>
        /// Blocks until a frame is queued or timeoutMs passes with no pulse, and returns null on
        /// timeout. Each wait restarts the full timeout, so a caller woken with no frame left can
        /// wait longer than timeoutMs overall.
        /// </summary>
        public SkytunnelEnvelope DequeueFrame(string context, int timeoutMs )
        {
            Queue<SkytunnelEnvelope> queue = pendingFrames;
            bool lockTaken = false;
            try
            {
                System.Threading.Monitor.Enter(queue, ref lockTaken);
                while (pendingFrames.Count == 0)
                {
                    if (!System.Threading.Monitor.Wait(pendingFrames, timeoutMs))
                        return null;
                }
                // The count is rechecked after each pulse, so a consumer whose frame was taken by
                // another waits again.
                return pendingFrames.Dequeue();
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(queue);
                }
            }
        }

        private void OnPacketReceived(SkytunnelEnvelope packet)
        {
            // Frames are queued only while the flag is set, so frames that arrive before
            // SetOpen(..., true) never reach DequeueFrame.
            if (IsOpen(null))
            {
                Queue<SkytunnelEnvelope> queue = pendingFrames;
                bool lockTaken = false;
                try
                {
                    System.Threading.Monitor.Enter(queue, ref lockTaken);
                    pendingFrames.Enqueue(packet);
                    // Pulse wakes one waiting consumer and needs the lock held, which is why it
                    // sits between Enter and Exit.
                    System.Threading.Monitor.Pulse(pendingFrames);
                }
                finally
                {
                    if (lockTaken)
                    {
                        System.Threading.Monitor.Exit((object)queue);
                    }
                }
            }

            EventHandler<PacketReceivedEventArgs> handler = FrameReceived;
            if (handler != null)
            {
                handler(this, new PacketReceivedEventArgs(packet, null));
            }
        }

        private void OnError(ConnectionCloseReason state, string message)
        {
            EventHandler<ConnectionLostEventArgs> handler = ErrorRaised;
            if (handler != null)
            {
                handler(this, new ConnectionLostEventArgs(message));
            }
        }

        private void receiver_thread()
        {
            while (_connection.IsOpen)
            {
                try
                {
                    // Each frame is read as a fixed 8-byte header, followed by a body whose size
                    // comes from that header.
                    byte[] header = new byte[8];
                    _connection.Read(header, 0, header.Length);
                    PacketHeader packet = PacketDecoder.Parse(header, 0);
                    string dummy = "";
                    // A bad header ends the thread through OnIrReadError, which raises ErrorRaised
                    // with Faulted. The Disconnected event after the loop is then skipped, so only
                    // one error event fires.
                    if (!packet.Validate(ref dummy))
                    {
                        OnIrReadError(dummy);
                        return;
                    }
                    // Body length is the total PacketSize less the header size; for example, a
                    // PacketSize of 20 with a HeaderSize of 8 leaves 12 bytes to read.
                    byte[] data = new byte[packet.PacketSize - PacketHeader.HeaderSize];
                    _connection.Read(data, 0, data.Length);
                    SkytunnelEnvelope wellevio = new SkytunnelEnvelope(packet, data);

                    OnPacketReceived(wellevio);

                }
                catch (Exception)
                {
                    // Any read or parse failure stops the link, and the loop's IsOpen test then
                    // decides whether reading continues.
                    _connection.Stop();
                }
            }

            // Reached only when the link stops reporting open, not after a validation failure.
            OnError(ConnectionCloseReason.Disconnected, StringResources.GetString(38357));

        }

        /// <summary>
        /// Logs a warning and the detail text, reports a communication health event, stops the link
        /// and raises ErrorRaised with the warning text.
        /// </summary>
        void OnIrReadError(string s)
        {
            string msg = StringResources.GetString(22178) + ComponentName;
            Log.Write(LogLevel.LOG_WARN, msg);
            Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.StationCommunicationError);
            Log.Write(LogLevel.LOG_DEBUG, StringResources.GetString(22301), new object[] { ComponentName, s });

            _connection.Stop();

            OnError(ConnectionCloseReason.Faulted, msg);
        }


    }
}
