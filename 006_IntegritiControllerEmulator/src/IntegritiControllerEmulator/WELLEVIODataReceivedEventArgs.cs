namespace IntegritiControllerEmulator
{
    using System;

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
        public WELLEVIODataReceivedEventArgs(DataPacket packet) { this.Packet = packet; }

        /// <summary>
        /// Gets the Packet. WELLEVIO packet to be processed
        /// </summary>
        public DataPacket Packet { get; private set; }
    }
}
