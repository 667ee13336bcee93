/*
 * Plain data carrier tagged SKY_MA_MESSAGE_RESPONSE, holding a request id, a response status, the
 * instance Guid and connection id to reply to, and payload bytes.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public class MAMessageResponse : BaseMessage
    {
        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_MA_MESSAGE_RESPONSE;
        }

        public int RequestId { get; set; }
        public MAMessageResponseStatus ResponseCode { get; set; }
        public Guid ReplyToInstanceId { get; set; }
        public string ReplyToConnectionId { get; set; }
        public byte[] Payload { get; set; }
    }
}
