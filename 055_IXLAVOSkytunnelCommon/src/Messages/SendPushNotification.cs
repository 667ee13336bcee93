using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Push request to a single SkyCommand user. Its typed reply is SendPushNotificationResponse.
    /// </summary>
    public class SendPushNotification : SkyDeviceMessage, ISkyRequest<SendPushNotificationResponse>
    {
        /// <summary>
        /// UUID of the CommandUser the notification will be sent to.
        /// </summary>
        public Guid SkyCommandUserID { get; set; }

        /// <summary>
        /// Notification content, UTF16
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// timestamp of when message was sent.
        /// </summary>
        public DateTimeOffset MessageTimeUTC { get; set; }

        /// <summary>
        /// timestamp of when message was sent in sites local time.
        /// </summary>
        public DateTimeOffset MessageTimeLocal { get; set; }


        public SendPushNotification()
        {
        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_SEND_PUSH_NOTIFICATION;
        }
    }

    public class SendPushNotificationResponse : SkyMessageDeliveryResponse, ISkyResponse
    {
        public SendPushNotificationResponse()
        {

        }

        /// <summary>
        /// Interface required by the Portal code.
        /// </summary>
        public Guid ID => MessageID;

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_SEND_PUSH_NOTIFICATION_RESPONSE;
        }
    }
}
