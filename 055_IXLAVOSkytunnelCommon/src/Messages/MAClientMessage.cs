/*
 * Plain data carrier tagged with packet type SKY_MA_CLIENT_MESSAGE, holding a request id,
 * destination id, device type and raw payload bytes.
 */
namespace IXLAVO.Skytunnel.Common.Messages
{
    public class MAClientMessage : BaseMessage
    {
        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_MA_CLIENT_MESSAGE;
        }

        public int RequestId { get; set; }
        public string DestinationId { get; set; }
        public MAMessageDeviceType DeviceType { get; set; }
        public byte[] Payload { get; set; }
    }
}
