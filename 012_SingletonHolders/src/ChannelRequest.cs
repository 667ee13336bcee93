namespace IXLAVO.Integriti.WELLEVIO
{
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    /// <summary>
    /// ChannelRequest S2P
    /// </summary>
    public sealed class ChannelRequest : ProtocolMessage
    {
        // do_request is intended to use with channel pooling
        private bool m_do_request_get;

        private bool m_do_request_put;

        /// <summary>
        /// preferred constructor
        /// </summary>
        /// <param name="channel"></param>
        public ChannelRequest(WELLEVIO_CHANNEL_TYPES_T channel)
        {
            // The channel comes from the caller, and both notification flags start false until
            // they are set.
            Channel = channel;
        }

        /// <summary>
        /// Builds the request from a received frame. Only the channel and address are taken from
        /// it, so both notification flags stay false.
        /// </summary>
        internal ChannelRequest(Frame c)
        {
            // use the command logic
            this.ReadFrame(c);
        }

        /// <summary>
        /// Command for CHANNEL_STATUS_CMD
        /// </summary>
        public override WELLEVIO_COMMAND_T Command
        {
            get
            {
                return WELLEVIO_COMMAND_T.CHANNEL_STATUS_CMD;
            }
        }

        /// <summary>
        /// request notification when the queue is hit
        /// </summary>
        public bool DoRequestQueueGetNotification
        {
            get
            {
                return m_do_request_get;
            }

            set
            {
                m_do_request_get = value;
            }
        }

        /// <summary>
        /// request notification when the queue is hit
        /// </summary>
        public bool DoRequestQueuePutNotification
        {
            get
            {
                return m_do_request_put;
            }

            set
            {
                m_do_request_put = value;
            }
        }

        private bool ReadFrame(Frame c)
        {
            // process coming header
            Channel = c.Header.Channel;
            Address(c.Address);

            // return the default
            return Validate();
        }

        private void Address(WELLEVIO_CHANNEL_TYPES_T channel)
        {
            Channel = channel;
        }
        /// <summary>
        /// Validate the command
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // nothing for the channel
            return base.Validate();
        }

        /// <summary>
        /// Body is nothing means that the buffer is empty and we have nothing.
        /// </summary>
        /// <returns></returns>
        public override byte[] ToPayload()
        {
            // This request has no body. Everything it carries travels in the frame header, so
            // callers must accept a null payload here.
            return null;
        }

        /// <summary>
        /// this will define if the queue processes notification for entry/exit
        /// </summary>
        /// <param name="c"></param>
        public override void WriteTo(Frame c)
        {
            // The base header fields go in first. The two notification flags are then set on the
            // frame itself, which is the only way they reach the other side, since the payload is
            // null.
            base.WriteTo(c);

            // set the commands for the channel to process notificaitons
            c.SecondaryFlag = DoRequestQueuePutNotification;
            c.PrimaryFlag = DoRequestQueueGetNotification;
        }
    }
}
