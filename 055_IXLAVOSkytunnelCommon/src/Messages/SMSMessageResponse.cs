/*
 * Device response carrying a single delivery-progress value for an SMS, tagged with the
 * SKY_SMS_RESPONSE packet type.
 */
using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    public class SMSMessageResponse : SkyDeviceResponse
    {
        /// <summary>
        /// Members are numbered in declared order from IdleNotSent = 0, so reordering or inserting
        /// members changes the numbers any integer serialization would carry.
        /// </summary>
        public enum ESMSDeliveryProgress
        {
            IdleNotSent,
            SendQueued,
            MessageSent,
            DeliveryConfirmed,
            SendFail,
            DeliveryFail,
            MessageResponse,
        }

        /// <summary>
        /// Progress of outgoing message or info about incoming message
        /// </summary>
        public ESMSDeliveryProgress DeliveryProgress { get; set; }

        /// <summary>
        /// Leaves DeliveryProgress at its default value, IdleNotSent.
        /// </summary>
        public SMSMessageResponse()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_SMS_RESPONSE;
        }
    }
}
