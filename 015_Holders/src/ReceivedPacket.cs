using System;
using System.Collections.Generic;

namespace Holders
{
    /// <summary>
    /// Holds one received packet with its arrival time, both headers and its channel data.
    /// </summary>
    public sealed class ReceivedPacket
    {
        public ReceivedPacket(DateTime recTime, ConnectResult packetCollection, EncryptedPacket packet) :
            this(recTime, packetCollection.UnencryptedHeader, packet.EncryptedHeader, packet.ChannelPackets) { }
        /// <summary>
        /// Stores the list reference as passed, so later changes by the caller show through
        /// ChannelPackets.
        /// </summary>
        public ReceivedPacket(DateTime recTime, FrameHeader unencryptedHeader, CipherHeader encryptedHeader,
            List<ChannelPacket> channelPackages)
        {
            TimeReceived = recTime;
            UnencryptedHeader = unencryptedHeader;
            EncryptedHeader = encryptedHeader;
            ChannelPackets = channelPackages;
        }
        /// <summary>
        /// Setters are private; values are fixed after construction.
        /// </summary>
        public DateTime TimeReceived { get; private set; }
        public FrameHeader UnencryptedHeader { get; private set; }
        public CipherHeader EncryptedHeader { get; private set; }
        public List<ChannelPacket> ChannelPackets { get; private set; }
    }
}
