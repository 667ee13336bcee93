/*
 * Wraps one flow-controlled channel on a controller connection and handles the commands that every
 * channel shares. Outgoing messages are queued on the channel session by SendMessage, which then
 * wakes the connection's sender. Frames are taken back out with TryReceive and marked sent with
 * Forward. TryProcess turns an incoming frame into a ProtocolMessage and handles review-command,
 * channel-status and echo-request commands itself, returning false for them. It returns true for
 * any other command, so a subclass can handle it in HandleMessage.
 */
using IXLAVO.Integriti.WELLEVIO;
namespace Holders
{
    using System;

    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    public abstract class ChannelHandlerBase
    {
        /// <summary>
        /// Created in the constructor, and the only path for queuing, dequeuing and window changes
        /// on this channel.
        /// </summary>
        private FlowControlledChannel channelSession;
        protected bool isStopped;

        public ChannelHandlerBase(ControllerConnection3 connection, WELLEVIO_CHANNEL_TYPES_T channelType)
        {
            Connection = connection;
            ChannelType = channelType;
            // Connection must already be assigned here, because the session is named after
            // Connection.Controller.Name.
            channelSession = new FlowControlledChannel(channelType, Connection.Controller.Name);
        }

        public WELLEVIO_CHANNEL_TYPES_T ChannelType { get; private set; }

        protected ControllerConnection3 Connection { get; private set; }

        internal abstract void HandleMessage(ProtocolMessage message);

        public virtual void OnConnected()
        {
        }

        public virtual void Shutdown()
        {
            isStopped = true;
        }

        protected int SendMessage<T>(T message, Action onSent = null) where T : ProtocolMessage
        {
            // The int result and the optional onSent callback are passed straight through from the
            // session's Send.
            int result = channelSession.Send(message, onSent);
            // The sender is woken after queuing, so a message is never queued without a wake-up
            // following it.
            Connection.WakeSender();
            return result;
        }

        private void HandleReviewCommand(ReviewCommandMessage message)
        {
        }

        private void HandleChannelStatus(ReviewStatusMessage message)
        {
            // The window becomes the status's first-to-last sequence range, and the sender is
            // woken so it can act on the new window.
            channelSession.ResizeWindow(message.FirstSequence, message.LastSequence);
            Connection.WakeSender();
        }

        private void HandleEchoRequest(CommandPacket request)
        {
            CommandPacket reply = new CommandPacket(ChannelType, WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_ECHO_REPLY);
            // The reply copies the request's echo bytes into a new array of the same length, on
            // this handler's channel.
            reply.EchoData = new byte[request.EchoData.Length];
            Array.Copy(request.EchoData, reply.EchoData, request.EchoData.Length);
            SendMessage(reply);
        }

        internal virtual bool TryProcess(Frame packet, out ProtocolMessage message)
        {
            message = ProtocolMessage.Create(packet, Connection.Directory);
            if (message == null)
            {
                // A frame whose command cannot be turned into a message raises an exception that
                // includes the command byte.
                throw new Exception(string.Format(StringResources.GetString(47935), (byte)packet.Header.Command));
            }

            switch (message.Command)
            {
                case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_REVIEW_COMMAND:
                    HandleReviewCommand((ReviewCommandMessage)message);
                    return false;

                case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_CHANNEL_STATUS:
                    HandleChannelStatus((ReviewStatusMessage)message);
                    return false;

                case WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_ECHO_REQUEST:
                    HandleEchoRequest((CommandPacket)message);
                    return false;

                default:
                    return true;
            }
        }

        internal void CheckSequence(uint sequence)
        {
            // A single sequence sets a one-wide window, so 42 gives 42..42.
            channelSession.ResizeWindow(sequence, sequence);
        }

        internal virtual bool TryReceive(out Frame packet)
        {
            // Returns false when the session has no frame ready.
            return channelSession.TryDequeue(out packet);
        }

        internal void Forward(Frame packet)
        {
            channelSession.RecordSent(packet);
        }
    }
}
