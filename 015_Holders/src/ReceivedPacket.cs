/*
 * Holds one received packet: when it arrived, its unencrypted packet header, its session header
 * and its list of frames. The two shorter constructors pull these values out of an envelope paired
 * with either a PacketBuilder or a PacketDecoder and pass them to the main constructor. All
 * properties have private setters, so they are only set during construction.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
    public sealed class ReceivedPacket
    {
        /// <summary>
        /// The time comes from the caller, not from the envelope.
        /// </summary>
        public ReceivedPacket(DateTime recTime, SkytunnelEnvelope packetCollection, PacketBuilder packet) :
            this(recTime, packetCollection.Header, packet.Header, packet.Blocks) { }
        /// <summary>
        /// A packet read from the controller, with the session header and frames its decoder found.
        /// </summary>
        public ReceivedPacket(SkytunnelEnvelope envelope, PacketDecoder decoder) :
            this(envelope.TimeReceived.UtcDateTime, envelope.Header, decoder.FileHeader, decoder.ObjectsInDataStore) { }
        /// <summary>
        /// The frame list is stored as the same reference, not copied.
        /// </summary>
        public ReceivedPacket(DateTime recTime, PacketHeader unencryptedHeader, SessionHeader encryptedHeader,
            List<Frame> channelPackages)
        {
            TimeReceived = recTime;
            UnencryptedHeader = unencryptedHeader;
            EncryptedHeader = encryptedHeader;
            ChannelPackets = channelPackages;
        }
        public DateTime TimeReceived { get; private set; }
        public PacketHeader UnencryptedHeader { get; private set; }
        public SessionHeader EncryptedHeader { get; private set; }
        public List<Frame> ChannelPackets { get; private set; }
    }
}
