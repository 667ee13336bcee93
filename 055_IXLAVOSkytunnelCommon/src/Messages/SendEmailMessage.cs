using System;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Asks the relay to send an e-mail on behalf of a device. SendEmailResponse carries the
    /// delivery result back.
    /// </summary>
    public class SendEmailMessage : SkyDeviceMessage
    {
        /// <summary>
        /// The email sender address. Should be complete with domaim
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Destination email address to send the email to
        /// </summary>
        public string To { get; set; }

        /// <summary>
        /// Carbon Copy - Email addresses to CC.
        /// </summary>
        public string CC { get; set; }

        /// <summary>
        /// Blind Carbon Copy - Email addresses to BCC.
        /// </summary>
        public string BCC { get; set; }

        /// <summary>
        /// The subject of the email to be sent
        /// </summary>
        public string Subject { get; set; }

        /// <summary>
        /// The content of the email
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// If true, the Content is text/html.  Else the content is plain text.
        /// </summary>
        public bool IsContentHtml { get; set; }

        public SendEmailMessage()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_SEND_EMAIL;
        }
    }

    /// <summary>
    /// Shared result shape for e-mail and push delivery. MessageID ties the result to the send
    /// request it answers.
    /// </summary>
    public abstract class SkyMessageDeliveryResponse : BaseMessage
    {
        /// <summary>
        /// ID corresponding to the message/email sent to the Skycomms.
        /// </summary>
        public Guid MessageID { get; set; }

        /// <summary>
        /// Status of the send request
        /// </summary>
        public DeliveryStatuses StatusCode { get; set; }

        /// <summary>
        /// Error message, given when status code is not good.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Values have no explicit numbers, so they serialize as their position. Inserting or
        /// reordering members shifts the meaning of every later value on the wire.
        /// </summary>
        public enum DeliveryStatuses
        {
            /// <summary>
            /// Nominal sending status, all good.
            /// </summary>
            OK,
            /// <summary>
            /// Members other than OK are failure outcomes, and for these ErrorMessage is expected
            /// to carry the detail.
            /// </summary>
            AccessDenied,
            TimeOut,
            UnknownDestination,
            Failed,
        }
    }

    public class SendEmailResponse : SkyMessageDeliveryResponse
    {
        public SendEmailResponse()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_SEND_EMAIL_RESPONSE;
        }
    }
}
