namespace Emulator
{
    using System;
    using IXLAVO.Integriti.WELLEVIO;
    using System.Net.NetworkInformation;
    using System.Net.Sockets;

    using IntegritiControllerEmulator;

    /// <summary>
    /// Carries a byte count for AmountChanged, taken from the receive result.
    /// </summary>
    public sealed class AmountChangedEventArgs : EventArgs
    {
        public AmountChangedEventArgs(int amount) { this.Amount = amount; }

        public int Amount { get; private set; }
    }

    /// <summary>
    /// Reports a change of connection state: true when connected, false when disconnected.
    /// </summary>
    public sealed class ConnectionStateEventArgs : EventArgs
    {
        public ConnectionStateEventArgs(bool connected) { this.Connected = connected; }

        public bool Connected { get; private set; }
    }

    public sealed class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string message) { this.Message = message; }

        public string Message { get; private set; }
    }

    /// <summary>
    /// Base class for controller connections. Handles sending and receiving packets
    /// </summary>
    public abstract class ControllerConnectionBase
    {
        /// <summary>
        /// Raised when a packet with WELLEVIO code is received
        /// </summary>
        public event EventHandler<WELLEVIODataReceivedEventArgs> PacketReceived;

        /// <summary>
        /// Raised when any bytes are received
        /// </summary>
        public event EventHandler<AmountChangedEventArgs> AmountChanged;

        /// <summary>
        /// Raised when connected and disconnected
        /// </summary>
        public event EventHandler<ConnectionStateEventArgs> ConnectionChanged;

        /// <summary>
        /// Raised when a status event occurs
        /// </summary>
        public event EventHandler<MessageEventArgs> MessageReceived;

        /// <summary>
        /// Start the process of receiving data. Call when ready to accept responses
        /// </summary>
        public virtual void ReceivePacket() { }

        /// <summary>
        /// Raise the packet received event
        /// </summary>
        /// <param name="packet"></param>
        public void OnPacketReceived(SkytunnelEnvelope packet)
        {
            // Handlers run on the caller's thread; with no subscribers the packet is dropped
            // silently.
            this.PacketReceived?.Invoke(this, new WELLEVIODataReceivedEventArgs(packet));
        }

        public void RaiseMessage(string message)
        {
            // Messages are dropped while disconnected, so status raised during or after teardown
            // never reaches handlers.
            if (IsConnected())
            {
                this.MessageReceived?.Invoke(this, new MessageEventArgs(message));
            }
        }

        /// <summary>
        /// Only the byte count is passed on; the async result is not used.
        /// </summary>
        public void OnAmountChanged(int result, IAsyncResult ar)
        {
            this.AmountChanged?.Invoke(this, new AmountChangedEventArgs(result));
        }

        /// <summary>
        /// Subclasses call this on both connect and disconnect so listeners can track state.
        /// </summary>
        public void OnConnectionChanged(bool connected)
        {
            this.ConnectionChanged?.Invoke(this, new ConnectionStateEventArgs(connected));
        }

        public abstract void Disconnect();
        /// <summary>
        /// When notifySent is true the subclass is expected to report the send; the base class
        /// defines no such event itself.
        /// </summary>
        public abstract void Send(SkytunnelEnvelope packet, bool notifySent);

        public abstract void Connect();
        public abstract bool IsConnected();
    }
}
