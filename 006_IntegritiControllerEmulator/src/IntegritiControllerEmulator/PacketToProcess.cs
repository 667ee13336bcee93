/*
 * Holds a received protocol message together with its header and payload frame until it is
 * processed.
 */
namespace IntegritiControllerEmulator
{
    using Emulator;
    using IXLAVO.Integriti.WELLEVIO;

    /// <summary>
    /// A received packet waiting to be processed
    /// </summary>
    public class PacketToProcess
    {
        public ProtocolMessage m_cmd;
        public PacketHeader Header;
        public Frame Payload;
        /// <summary>
        /// The constructor does not set this, so it starts at 0 until assigned.
        /// </summary>
        public ushort m_lastProcessed;

        public PacketToProcess(ProtocolMessage cmd, Frame pkt, PacketHeader uhdr)
        {
            m_cmd = cmd;
            Payload = pkt;
            Header = uhdr;
        }
    }
}
