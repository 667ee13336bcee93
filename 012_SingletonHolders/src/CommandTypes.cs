namespace IXLAVO.Integriti.WELLEVIO
{
    using IXLAVO.Integriti.IntegritiPlatformDefinitions;

    // The three received messages ProtocolMessage.Create builds (version-caps reply, multipoint output
    // command, first bulk review event) that no caller reads further: each keeps the command it came with
    // and its payload bytes, which it writes back unchanged.

    public sealed class CommandTypeB : ProtocolMessage
    {
        private readonly WELLEVIO_COMMAND_T command;
        private readonly byte[] payload;

        internal CommandTypeB(Frame frame)
            : base(frame)
        {
            command = frame.Header.Command;
            payload = frame.Payload;
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return command; }
        }

        public override byte[] ToPayload()
        {
            return payload;
        }
    }

    public sealed class CommandTypeG : ProtocolMessage
    {
        private readonly WELLEVIO_COMMAND_T command;
        private readonly byte[] payload;

        internal CommandTypeG(Frame frame)
            : base(frame)
        {
            command = frame.Header.Command;
            payload = frame.Payload;
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return command; }
        }

        public override byte[] ToPayload()
        {
            return payload;
        }
    }

    public sealed class CommandTypeI : ProtocolMessage
    {
        private readonly WELLEVIO_COMMAND_T command;
        private readonly byte[] payload;

        internal CommandTypeI(Frame frame)
            : base(frame)
        {
            command = frame.Header.Command;
            payload = frame.Payload;
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return command; }
        }

        public override byte[] ToPayload()
        {
            return payload;
        }
    }
}
