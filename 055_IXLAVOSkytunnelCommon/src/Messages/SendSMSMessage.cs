namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// Asks the relay to send an SMS. StrictSender decides whether Src is a firm requirement or
    /// only a preference.
    /// </summary>
    public class SendSMSMessage : SkyDeviceMessage
    {
        /// <summary>
        /// If true, Sends don't retry on different senders if the supplied Src doesn't work.  Just Fails.
        /// </summary>
        public bool StrictSender { get; set; }

        /// <summary>
        /// Either the sending phone number (when StrictSender is true) or just a hint (when StrictSender is false)
        /// </summary>
        public string Src { get; set; }

        /// <summary>
        /// The destination phone number for the send request.  This needs to account for any processing done in the Google Function
        /// that Skycomms performs after the request is made.  Format reasonably, as if entering the number into a phone dialer.
        /// country code if not given, is assumed to be the Integriti Site's country code.
        /// </summary>
        public string Dst { get; set; }

        /// <summary>
        /// Utf-8 encoded message contents.  Not base64, since there seem to be some characters that Google Functions doesn't handle well in not in base64 format.
        /// </summary>
        public string Content { get; set; }

        public SendSMSMessage()
        {

        }

        public override SKY_MESSAGE_TYPE PacketType()
        {
            return SKY_MESSAGE_TYPE.SKY_SEND_SMS;
        }
    }
}
