namespace IntegritiControllerEmulator
{
    using System;
    using IXLAVO.Integriti.WELLEVIO;

    using Emulator;

    /// <summary>
    /// Event args for received welleVio packets
    /// </summary>
    public class WELLEVIODataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WELLEVIODataReceivedEventArgs"/> class.
        /// </summary>
        /// <param name="packet">Packet to process</param>
        public WELLEVIODataReceivedEventArgs(SkytunnelEnvelope packet) { this.Packet = packet; }

        /// <summary>
        /// Gets the Packet. WELLEVIO packet to be processed
        /// </summary>
        public SkytunnelEnvelope Packet { get; private set; }
    }
}
