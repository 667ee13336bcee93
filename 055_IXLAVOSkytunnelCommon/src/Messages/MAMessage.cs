/*
 * Plain data carrier tagged SKY_MA_MESSAGE that adds a source instance Guid and connection id to a
 * request id, device type, destination and payload; the payload array is kept by reference.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public class MAMessage : BaseMessage
    {
        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_MA_MESSAGE;
        }

        public int RequestId { get; set; }
        public Guid SourceInstanceId { get; set; }
        public string SourceConnectionId { get; set; }
        public MAMessageDeviceType DeviceType { get; set; }
        public string DestinationId { get; set; }
        public byte[] Payload { get; set; }
    }
}
